
/// <summary>
/// Settings screen for the player's own account. It adds login and create-ID buttons to the shared
/// panel and shows the account name when the account is bound to Braleria. Each refresh relabels
/// the buttons and shows or hides them from the binding state and ConfigManager.CanSwitchLeAccount,
/// and both handlers close the panel before LoginManager opens its view.
/// </summary>
class ViewOptionMyPlaytform : ViewOptionBase
{
	public ItemButton ButtonLogin;

	public ItemButton ButtonNew;

	public ItemButton ButtonCredit;

	public ItemButton ButtonToHelp;

	public UILabel LabelAccount;

	protected override void Init()
	{
		base.Init();
		ButtonNew.SetBtnCallback(0, OnNew);
		ButtonLogin.SetBtnCallback(0, OnLogin);
	}

	public override void RefreshView()
	{
		base.RefreshView();

		Refresh();
	}

	private void Refresh()
	{
		LabelAccount.text = LoginHelper.UserLoginData.BindToBraleriaAccount ? LoginHelper.UserLoginData.AccountName : Localization.instance.Get("ACCOUNT_NONE");

		ButtonLogin.SetLabelText(LoginHelper.UserLoginData.BindToBraleriaAccount ? Localization.instance.Get("PLAYER_CHANGELOG") : Localization.instance.Get("PLAYER_LOGIN"));
	    if (LoginHelper.UserLoginData.BindToBraleriaAccount)
	    {
	        ButtonNew.DeActive();
	    }
	    else
	    {
	        ButtonNew.Active();
	    }

        // When switching accounts is not allowed, both buttons get the disabled sprite and stop
        // taking clicks, whatever the binding state.
        if (!ConfigManager.CanSwitchLeAccount)
        {
            ButtonNew.useDisableSprite = true;
            ButtonLogin.useDisableSprite = true;
            ButtonNew.SetButtonEnable(false);
            ButtonNew.SetClickEnable(false);

            ButtonLogin.SetButtonEnable(false);
            ButtonLogin.SetClickEnable(false);
        }
	}

	void OnNew(int idx)
	{
		CloseView(0);
		LoginManager.Instance.OpenCreateIDView();
	}

	void OnLogin(int idx)
	{
		CloseView(0);
		LoginManager.Instance.OpenLoginView();
	}
}
