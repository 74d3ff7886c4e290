using Message;
using UnityEngine;

/// <summary>
/// Creates an Evlevex account by binding an e-mail and password to the pgid the game plays on now.
/// The game server answers with GcBindUserPassword; on success the account is stored as bound.
/// </summary>
[AddComponentMenu("UI/Login/ViewCreateID")]
class ViewCreateID : MessageBoxBase
{
    public UIInput inputEmail;
    public UIInput inputPassword;
    public UIInput inputPasswordAgain;
    public ItemButton btnCreate;
    public ItemButton btnCancel;

    private string _email;

    protected override void Init()
    {
        base.Init();
        btnCreate.SetBtnCallback(0, OnCreate);
        btnCancel.SetBtnCallback(0, OnClose);
    }

    public override float ZPos
    {
        get
        {
            return -200f;
        }
    }

    protected void OnClose(int idx)
    {
        DeActiveAnim();
    }

    public void Open()
    {
        ActiveAnim(false, true, false);
        inputPassword.text = string.Empty;
        inputPasswordAgain.text = string.Empty;
    }

    /// <summary>
    /// A malformed address, or passwords of the wrong length or that differ, stop the request.
    /// </summary>
    private void OnCreate(int idx)
    {
        string email = inputEmail.text;
        if (!LoginHelper.CheckEmail(email) || email.Length > LoginHelper.AccountMaxLenght)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("ACCOUNT_EMAIL_INCORRECT"), LeTextAnimatorManager.Red, false, 0);
            return;
        }
        if (!LoginHelper.VerifyPassword(inputPassword.text, inputPasswordAgain.text))
        {
            return;
        }

        _email = email;
        CgBindUserPassword msg = new CgBindUserPassword(LoginHelper.UserLoginData.Pgid.ToString(), email, inputPassword.text);
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnBindResult, MessageType.GC_BIND_USER_PASSWORD, DelParseBindResult);
    }

    private int DelParseBindResult(IInGameMessage msg)
    {
        GcBindUserPassword result = msg as GcBindUserPassword;
        if (result == null || !result.Result)
        {
            string error = result == null ? string.Empty : result.Errorcode;
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("PLATFORM_" + error), LeTextAnimatorManager.Red, false);
            return MsgTools.FALSE;
        }
        return MsgTools.TRUE;
    }

    /// <summary>
    /// The current pgid now belongs to the new account, so it is stored under the address as bound.
    /// </summary>
    private void OnBindResult(int result)
    {
        if (result != MsgTools.TRUE)
        {
            return;
        }
        LoginHelper.UserLoginData.IsUsingEvlevexAccount = true;
        LoginHelper.Instance.StoreAccountInfo(_email, LoginHelper.UserLoginData.Pgid, true);
        DeActiveAnim();
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.CreateID; }
    }
}
