/*
 * Lets a player on an unbound Evlevex account either create an ID or log in, and hands both
 * choices to LoginManager after closing itself. OpenView plays the open animation, then Refresh
 * checks the account state and closes the view again if that state does not apply.
 */
using UnityEngine;

/// <summary>
/// Shown only while the player uses an unbound Evlevex account; Refresh closes it in any other
/// state.
/// </summary>
public class ViewAccountManageBraleria : ViewBase
{
    public ItemButton ButtonCreateID;
    public ItemButton ButtonLoginLeft;
    public UILabel LabelDesc;

    protected override void CloseView(int idx)
    {
        base.CloseView(idx);

        // Only a close with index 0 returns to the settings screen. The button handlers and
        // Refresh close with 1, so the login or create-ID view opens instead.
        if (idx == 0)
        {
            ViewInterface.GotoSetting();
        }
    }

    protected override void Init()
    {
        base.Init();
        ButtonLoginLeft.SetBtnCallback(0, OnLoginClicked);
        ButtonCreateID.SetBtnCallback(0, OnCreateClicked);
    }

    void OnCreateClicked(int idx)
    {
        CloseView(1);
        LoginManager.Instance.OpenCreateIDView();
    }

    void OnLoginClicked(int idx)
    {
        CloseView(1);
        LoginManager.Instance.OpenLoginView();
    }

    public void OpenView()
    {
        ActiveAnim(true, false, false);
        Refresh();
    }

    void Refresh()
    {
        if (LoginHelper.UserLoginData.IsUsingEvlevexAccount && !LoginHelper.UserLoginData.BindToBraleriaAccount)
        {
            ButtonLoginLeft.gameObject.SetActive(true);
            ButtonCreateID.gameObject.SetActive(true);
            LabelDesc.text = Localization.instance.Get("HINT_REGISTER_EVLEVEX_DESC");
        }
        else
        {
            Debug.Log("Should not open this view!!!");
            CloseView(1);
        }
    }
}
