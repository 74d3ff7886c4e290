/*
 * Offers one centered button that sends the player to the Laohu iOS platform, either to its login
 * or to its platform screen, depending on the account in use. Refresh sets which buttons show and
 * picks both the hint text and the callback, so the button's target is decided each time OpenView
 * runs.
 */
using UnityEngine;

public class ViewAccountManageLaohu : ViewBase
{
    public ItemButton ButtonCreateID;
    public ItemButton ButtonLoginLeft;
    public ItemButton ButtonLoginCenter;
    public UILabel LabelDesc;

    protected override void Init()
    {
        base.Init();
    }

    void ShowLaohuLaohin(int idx)
    {
        CloseView(0);
        var lePlatform = PlatformManager.Instance.GetCurrentPlatform() as PlatformLaohuIOS;
        lePlatform.ShowLaohuLogin();
    }

    void ShowLaohuPlatform(int idx)
    {
        CloseView(0);
        var lePlatform = PlatformManager.Instance.GetCurrentPlatform() as PlatformLaohuIOS;
        lePlatform.ShowLaohuPlatform();
    }

    public void OpenView()
    {
        ActiveAnim(true, false, false);
        Refresh();
    }

    void Refresh()
    {
        // Only the center button is visible here, because the left and create buttons are hidden
        // on every refresh.
        ButtonLoginLeft.gameObject.SetActive(false);
        ButtonLoginCenter.gameObject.SetActive(true);
        ButtonCreateID.gameObject.SetActive(false);

        if (LoginHelper.UserLoginData.IsUsingEvlevexAccount)
        {
            // A Evlevex account bound to Braleria gets the plain Laohu hint; an unbound one gets
            // a warning about unbinding.
            LabelDesc.text = LoginHelper.UserLoginData.BindToBraleriaAccount ? Localization.instance.Get("CHANGE_ACCOUNT_USE_LAOHU") : Localization.instance.Get("CHANGE_ACCOUNT_UNBIND_HINT");
            // An Evlevex player, bound or not, is sent to the Laohu login, while any other player
            // gets the Laohu platform screen below.
            ButtonLoginCenter.SetBtnCallback(0, ShowLaohuLaohin);
        }
        else
        {
            LabelDesc.text = Localization.instance.Get("CHANGE_ACCOUNT_USE_LAOHU");
            ButtonLoginCenter.SetBtnCallback(0, ShowLaohuPlatform);
        }
    }
}
