using UnityEngine;

/// <summary>
/// Warns that the current account is not bound, so switching to the account just logged in leaves
/// its progress behind. Confirming switches and restarts the game.
/// </summary>
[AddComponentMenu("UI/Login/MessageBoxChangeAccountConfirm")]
class MessageBoxChangeAccountConfirm : MessageBoxBase
{
    public UILabel title;
    public UILabel message;
    public ItemButton btnOk;
    public ItemButton btnCancel;

    private string _email;
    private long _pgid;

    protected override void Init()
    {
        base.Init();
        btnOk.SetBtnCallback(0, OnConfirm);
        btnCancel.SetBtnCallback(0, OnClose);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    private void OnClose(int idx)
    {
        DeActiveAnim();
    }

    /// <summary>
    /// The password is not needed again: the login has already succeeded.
    /// </summary>
    public void Open(string email, long pgid, string password)
    {
        ActiveAnim(false, true, false);

        _email = email;
        _pgid = pgid;
        title.text = Localization.instance.Get("ACCOUNT_MANAGER");
        message.text = Localization.instance.Get("CHANGE_ACCOUNT_UNBIND_HINT");
    }

    private void OnConfirm(int idx)
    {
        DeActiveAnim();
        LoadManager.ChangeAccountAndRestartGame(_email, _pgid);
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.SwitchAccountWarning; }
    }
}
