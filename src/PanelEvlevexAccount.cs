/*
 * Account settings panel that shows the current account and offers two actions: opening account
 * creation, or logging into another account by email and password. Init wires both buttons to
 * OnButtonClick, using each ButtonType value as the callback index. Active refreshes the label
 * every time the panel is shown. A successful login either restarts the game with the new account
 * or first asks for confirmation in a message box. A failure shows a localized red screen effect.
 */
using AutoGenerate.Type;
using UnityEngine;

public class PanelEvlevexAccount : PanelBase
{
    /// <summary>
    /// The values must match the indices passed to SetBtnCallback in Init, because OnButtonClick
    /// casts the callback index straight to this enum.
    /// </summary>
    private enum ButtonType
    {
        New = 0,
        Login
    }

    public UILabel CurrentAccount;
    public UIInput InputEmail;
    public UIInput InputPassword;
    public ItemButton ButtonNew;
    public ItemButton ButtonLogin;

    protected override void Init()
    {
        base.Init();
        ButtonNew.SetBtnCallback(0, OnButtonClick);
        ButtonLogin.SetBtnCallback(1, OnButtonClick);
        RegiestTipEvent();
    }

    public override void Active()
    {
        base.Active();
        Refresh();
    }

    private void OnButtonClick(int idx)
    {
        ButtonType btnType = (ButtonType)idx;
        switch (btnType)
        {
            case ButtonType.New:
                UIManager.Instance.ReturnView();//关闭设置界面，打开获取帐号界面
                LoginManager.Instance.OpenCreateIDView();
                break;
            case ButtonType.Login:
                string email = InputEmail.text;
                string password = InputPassword.text;
                // Login is skipped silently when the email or password fails its check, or when
                // the email equals the text shown as the current account.
                if (!LoginHelper.CheckEmail(email)
                    || email.Equals(CurrentAccount.text)
                    || !LoginHelper.CheckPassword(password))
                { return; }
                Debug.Log("try login:mail:" + email);
                LoginHelper.Instance.UserPasswordLogin(email, password, OnLoginResult);
                break;
            default:
                throw new System.ArgumentOutOfRangeException();
        }
    }

    private void OnLoginResult(EnumPlatformError result, string email, long pgid)
    {
        if (result == EnumPlatformError.LE_PH_SUCCESS)
        {
            if (LoginHelper.UserLoginData.BindToBraleriaAccount)
            {
                LoadManager.ChangeAccountAndRestartGame(email, pgid);
            }
            else
            {
                // When the current login data is not bound, the switch waits for confirmation in a
                // message box that gets the email, id and password, and this view closes.
                MessageBoxChangeAccountConfirm messageBox = MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.SwitchAccountWarning) as MessageBoxChangeAccountConfirm;
                messageBox.Open(email, pgid, InputPassword.text);
                UIManager.Instance.ReturnView();
            }
        }
        else
        {
            // The localization key comes from the result's text form; for example, a result named
            // X becomes the key PLATFORM_X.
            string content = "PLATFORM_" + result;
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get(content), LeTextAnimatorManager.Red, false);
        }
    }

    public void Refresh()
    {
        CurrentAccount.text = LoginHelper.UserLoginData.BindToBraleriaAccount
            ? LoginHelper.UserLoginData.AccountName
            : Localization.instance.Get("ACCOUNT_NONE");
        // The new-account button is hidden once the login data is bound to an account.
        if (LoginHelper.UserLoginData.BindToBraleriaAccount)
        {
            ButtonNew.DeActive();
        }
        else
        {
            ButtonNew.Active();
        }
    }

    private void RegiestTipEvent()
    {
        // Each element is checked for null, so a panel missing any of them still registers tips
        // for the rest.
        EventButton button = null;
        if (ButtonNew != null)
        {
            button = GetBtnComponent(ButtonNew.gameObject);
            button.RegiestTipEvent(TipButtonType.BtnNewAccount);
        }
        if (ButtonLogin != null)
        {
            button = GetBtnComponent(ButtonLogin.gameObject);
            button.RegiestTipEvent(TipButtonType.BtnLogin);
        }
        if (InputEmail != null)
        {
            button = GetBtnComponent(InputEmail.gameObject);
            button.RegiestTipEvent(TipButtonType.EmailInput);
        }
        if (InputPassword != null)
        {
            button = GetBtnComponent(InputPassword.gameObject);
            button.RegiestTipEvent(TipButtonType.PasswordInput);
        }
    }

    /// <summary>
    /// Reuses an existing EventButton or adds one, so repeated registration does not stack
    /// components.
    /// </summary>
    protected EventButton GetBtnComponent(GameObject btn)
    {
        EventButton button = btn.GetComponent<EventButton>();
        if (button == null)
        {
            button = btn.gameObject.AddComponent<EventButton>();
        }
        return button;
    }
}
