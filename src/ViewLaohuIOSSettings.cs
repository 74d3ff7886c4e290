
/// <summary>
/// Settings screen for the Laohu iOS build, with one entry for the Braleria account and one for the
/// Laohu account.
/// </summary>
class ViewLaohuIOSSettings : ViewOptionBase
{
    public ItemButton ButtonBraleria;
    public ItemButton ButtonLaohu;
    public ItemButton ButtonCredit;
    public ItemButton ButtonToHelp;
    public UILabel LabelAccount;
    public UILabel LabelAccountDesc;
    public ViewAccountManageBraleria ViewAccountManageBraleria;

    protected override void Init()
    {
        base.Init();
        ButtonBraleria.SetBtnCallback(0, OnOpenBraleriaAccount);
        ButtonLaohu.SetBtnCallback(0, OnOpenLaohuAccount);
    }

    void OnOpenLaohuAccount(int idx)
    {
        // An unbound Evlevex account asks for confirmation first, since switching to Laohu leaves
        // it unbound; a bound one switches at once.
        if (LoginHelper.UserLoginData.IsUsingEvlevexAccount)
        {
            if (!LoginHelper.UserLoginData.BindToBraleriaAccount)
            {
                // Only the OK button calls LoginToLaohu, and the 1 is the index passed to it,
                // which it ignores.
                MessageBoxManager.Instance.OpenMessageBoxOkCancel(
                    LeLocalization.Dynamic.Get("CHANGE_ACCOUNT_UNBIND_TO_LAOHU_TITLE"),
                    LeLocalization.Dynamic.Get("CHANGE_ACCOUNT_UNBIND_TO_LAOHU_DESC"),
                    Localization.instance.Get("REMINDER_OK"),
                    Localization.instance.Get("CANCEL"),
                    LoginToLaohu, 1, MessageBoxManager.MessageBoxType.OkCancel);
            }
            else
            {
                LoginToLaohu(0);

            }
        }
        else
        {
            // Players already on a Laohu account get the platform centre rather than a new login.
            var lePlatform = PlatformManager.Instance.GetCurrentPlatform() as PlatformLaohuIOS;
            lePlatform.ShowLaohuPlatform();
        }
    }

    void LoginToLaohu(int idx)
    {
        var lePlatform = PlatformManager.Instance.GetCurrentPlatform() as PlatformLaohuIOS;
        lePlatform.ShowLaohuLogin();
    }

    void OnOpenBraleriaAccount(int idx)
    {
        // Keep this in step with the check in ViewAccountManageBraleria.Refresh, or that view
        // opens and closes itself straight away.
        if (LoginHelper.UserLoginData.IsUsingEvlevexAccount && !LoginHelper.UserLoginData.BindToBraleriaAccount)
        {
            ViewAccountManageBraleria.OpenView();
        }
        else
        {
            LoginManager.Instance.OpenLoginView();
        }
    }

    public override void RefreshView()
    {
        base.RefreshView();
        Refresh();
    }

    void Refresh()
    {

        if (LoginHelper.UserLoginData.IsUsingEvlevexAccount)
        {
            // Shows the account name only when bound to Braleria; otherwise the label reads as
            // "none".
            LabelAccount.text = LoginHelper.UserLoginData.BindToBraleriaAccount ? LoginHelper.UserLoginData.AccountName : Localization.instance.Get("ACCOUNT_NONE");
            LabelAccountDesc.text = string.Format(LeLocalization.Dynamic.Get("ACCOUNT_LAOHU_BRALERIA_DESC"),
                                                  Localization.instance.Get("ACCOUNT_BRALERIA"));
        }
        else
        {
            var lePlatform = PlatformManager.Instance.GetCurrentPlatform() as PlatformLaohuIOS;
            // The platform cast gives null on other platforms, so the label falls back to empty
            // text.
            LabelAccount.text = lePlatform != null ? lePlatform.UserNickName : string.Empty;
            LabelAccountDesc.text = string.Format(LeLocalization.Dynamic.Get("ACCOUNT_LAOHU_BRALERIA_DESC"),
                                  Localization.instance.Get("ACCOUNT_LAOHU"));
        }
    }
}
