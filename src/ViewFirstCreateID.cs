using UnityEngine;

/// <summary>
/// The account creation offered at the first game; the same form as ViewCreateID, where the
/// player may also skip on to play as a guest.
/// </summary>
[AddComponentMenu("UI/Login/ViewFirstCreateID")]
class ViewFirstCreateID : ViewCreateID
{
    public ItemButton btnSkip;

    protected override void Init()
    {
        base.Init();
        btnSkip.SetBtnCallback(0, OnClose);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.FirstCreateID; }
    }
}
