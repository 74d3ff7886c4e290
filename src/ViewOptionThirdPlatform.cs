/*
 * Adds a forum button and an account-management button to the shared settings panel, each shown
 * only when the current platform says so. RefreshSprite runs after every RefreshByConfig,
 * rebinding the buttons' callbacks and labels, and it moves the support label when neither button
 * is shown.
 */
using UnityEngine;

class ViewOptionThirdPlatform : ViewOptionBase
{
    private const string PPSprite = "BtnBlue";

    public ItemButton ButtonThirdPlatform;
    public ItemButton ButtonBBS;
    public Transform NoButtonSupportRoot;

    protected override void RefreshByConfig()
    {
        base.RefreshByConfig();
        RefreshSprite();
    }

    void RefreshSprite()
    {
        var platform = PlatformManager.Instance.GetCurrentPlatform();
        var bbsOpen = platform.ShowBBS();
        if ((bool) ButtonBBS)
        {
            ButtonBBS.gameObject.SetActive(bbsOpen);
            ButtonBBS.SetBtnCallback(0, OnEnterBBS);
            // A null text from the platform keeps the button's existing label.
            if (bbsOpen && platform.GetBBSButtonText() != null)
            {
                ButtonBBS.SetLabelText(platform.GetBBSButtonText());
            }
        }
        
        var accountManageOpen = platform.ShowManageAccount();
        if (ButtonThirdPlatform != null)
        {
            ButtonThirdPlatform.gameObject.SetActive(accountManageOpen);
            ButtonThirdPlatform.SetBtnCallback(0, OnPlatform);
            // Falls back to the localized ACCOUNT_MANAGER text when the platform gives none.
            ButtonThirdPlatform.SetLabelText(platform.GetPlatformButtonText() ?? Localization.instance.Get("ACCOUNT_MANAGER"));
        }

        // With no buttons shown, the support label is moved under NoButtonSupportRoot at its local
        // origin, with z set to -1, and given the long text.
        if (!accountManageOpen && !bbsOpen)
        {
            LabelSupport.transform.parent = NoButtonSupportRoot;
            LabelSupport.transform.localPosition = new Vector3(0f, 0f, -1f);
            LabelSupport.text = LeLocalization.Dynamic.Get("UI_SETTING_SUPPORT_LONG");
        }
        else
        {
            LabelSupport.text = LeLocalization.Dynamic.Get("UI_SETTING_SUPPORT_SHORT");
        }

    }

    void OnEnterBBS(int idx)
    {
        PlatformManager.Instance.GetCurrentPlatform().EnterBBS();
    }

    void OnPlatform(int idx)
    {
        PlatformManager.Instance.ShowCenter();
    }
}
