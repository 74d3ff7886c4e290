using UnityEngine;

/// <summary>
/// Changes the nick name from the player info: the first nick-name form, showing the current name
/// and able to be cancelled.
/// </summary>
[AddComponentMenu("UI/Login/ViewChangeName")]
class ViewChangeName : ViewFirstNickName
{
    public UILabel currentName;
    public ItemButton btnCancel;

    protected override void Init()
    {
        base.Init();
        btnCancel.SetBtnCallback(0, OnClose);
    }

    public override void Open()
    {
        base.Open();
        currentName.text = Level.Instance.PlayerRole.NickName;
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.ChangeName; }
    }
}
