using UnityEngine;

/// <summary>
/// Logs in to an existing Evlevex account with its e-mail and password, or asks the platform to
/// mail a new password. A successful login switches the game to that account.
/// </summary>
[AddComponentMenu("UI/Login/ViewLogin")]
class ViewLogin : MessageBoxBase
{
    public UIInput inputEmail;
    public UIInput inputPassword;
    public ItemButton btnLogin;
    public ItemButton btnForget;
    public ItemButton btnCancel;

    protected override void Init()
    {
        base.Init();
        btnLogin.SetBtnCallback(0, OnLogin);
        btnForget.SetBtnCallback(0, OnForgetPassword);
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

    public void Open()
    {
        ActiveAnim(false, true, false);
        inputPassword.text = string.Empty;
    }

    /// <summary>
    /// An empty or malformed address, the account already in use, or a password of the wrong
    /// length stops the login before anything is sent.
    /// </summary>
    private void OnLogin(int idx)
    {
        string email = inputEmail.text;
        string password = inputPassword.text;
        if (!LoginHelper.CheckEmail(email))
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("ACCOUNT_EMAIL_INCORRECT"), LeTextAnimatorManager.Red, false, 0);
            return;
        }
        if ((LoginHelper.UserLoginData.BindToBraleriaAccount && email.Equals(LoginHelper.UserLoginData.AccountName))
            || !LoginHelper.CheckPassword(password))
        {
            return;
        }
        LoginHelper.Instance.UserPasswordLogin(email, password, OnLoginResult);
    }

    /// <summary>
    /// Same outcome as the account panel: a bound account switches at once, an unbound one first
    /// asks, as its progress would be left behind.
    /// </summary>
    private void OnLoginResult(EnumPlatformError result, string email, long pgid)
    {
        if (result == EnumPlatformError.LE_PH_SUCCESS)
        {
            DeActiveAnim();
            if (LoginHelper.UserLoginData.BindToBraleriaAccount)
            {
                LoadManager.ChangeAccountAndRestartGame(email, pgid);
            }
            else
            {
                MessageBoxChangeAccountConfirm messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.SwitchAccountWarning) as MessageBoxChangeAccountConfirm;
                messageBox.Open(email, pgid, inputPassword.text);
            }
        }
        else
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("PLATFORM_" + result), LeTextAnimatorManager.Red, false);
        }
    }

    private void OnForgetPassword(int idx)
    {
        string email = inputEmail.text;
        if (!LoginHelper.CheckEmail(email))
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("ACCOUNT_EMAIL_INCORRECT"), LeTextAnimatorManager.Red, false, 0);
            return;
        }
        LoginHelper.Instance.ForgetAndFoundPasswor(email, Localization.instance.currentLanguage, OnForgetPasswordResult);
    }

    private void OnForgetPasswordResult(LePlatform.ForgetAndFoundPasswordResult.ErrorCodeEnum errorCode)
    {
        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
            Localization.instance.Get("RESET_PASSWORD_" + errorCode),
            errorCode == LePlatform.ForgetAndFoundPasswordResult.ErrorCodeEnum.NOERROR ? Color.green : LeTextAnimatorManager.Red, false);
    }

    public override void Close()
    {
        OnClose(0);
    }

    public override MessageBoxManager.MessageBoxType BoxType
    {
        get { return MessageBoxManager.MessageBoxType.Login; }
    }
}
