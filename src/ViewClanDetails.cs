/*
 * Clan details screen with two tabs, the player's own clan and an invite list; the invite tab is
 * shown only to clan managers. OnTab refuses to leave a tab whose panel is still waiting for data
 * and restores that tab's checkbox instead. RefreshView rebinds the button callbacks and fills the
 * chosen tab; the invite list is told whether this is the first tab visit since enable. UIClan
 * messages close the view after a successful join or on leaving the clan, and refresh or hide
 * controls on fire and appoint results.
 */
using Message;
using UnityEngine;

/// <summary>
/// 联盟详情页面
/// </summary>
[AddComponentMenu("UI/Views/ViewClanDetails")]
internal class ViewClanDetails : ViewBase
{
    public ItemButton ButtonClan;
    public ItemButton ButtonInvite;
    public PanelClanDetails panelClanDetails;
    public PanelClanInviteList PanelClanInviteList;
    public enum TabType
    {
        MyClan,
        Invite,
    };

    /// <summary>
    /// _isFirstTab stays true from enable until the first accepted OnTab call, even a click on the
    /// current tab.
    /// </summary>
    private TabType _tabType = TabType.MyClan; // 选择第一个页卡
    private bool _isFirstTab = true; // 是否是第一次运行  

    public TabType GetCurrentTab()
    {
        return _tabType;
    }

    public override void Active(bool bSwitchView = true)
    {
        base.Active(bSwitchView);
    }

	public void OpenView()
	{
		ActiveAnim();
	}

    public override void RefreshView()
    {
        base.RefreshView();

        panelClanDetails.gameObject.SetActive(false);

        btnClose.SetBtnCallback(0, ReturnView);
        ButtonInvite.SetBtnCallback(1, OnTab);
        ButtonClan.SetBtnCallback(0, OnTab);
        
        // Set before the switch, so the manager check also governs the Invite tab's own button.
        ButtonInvite.gameObject.SetActive(Level.Instance.PlayerRole.ClanManager.IsPlayerBeManager());

        switch (_tabType)
        {
            case TabType.MyClan:
                panelClanDetails.RefreshMyClan();
                ButtonInvite.gameObject.SetActive(Level.Instance.PlayerRole.ClanManager.IsPlayerBeManager());
                PanelClanInviteList.gameObject.SetActive(false);
                break;
            case TabType.Invite:
                panelClanDetails.gameObject.SetActive(false);
                PanelClanInviteList.Refresh(_isFirstTab);
                break;
        }
    }
     
    private void OnTab(int idx)
    {
        TabType type = (TabType)idx;

        // Example: on MyClan with its data pending, clicking Invite re-checks the MyClan box and
        // keeps the tab, and _isFirstTab is left unchanged.
        if (type != TabType.MyClan && _tabType == TabType.MyClan && panelClanDetails.IsWaitForData)
        {
            ButtonClan.gameObject.GetComponent<UICheckbox>().isChecked = true;
            return; 
        }

        if (type != TabType.Invite && _tabType == TabType.Invite && PanelClanInviteList.IsWaitForData)
        {
            ButtonInvite.gameObject.GetComponent<UICheckbox>().isChecked = true;
            return;
        }

        if (_tabType != type)
        {
            _tabType = type;
            RefreshView();
        }
        // Reached for any accepted click, including the current tab, so the next Invite refresh
        // passes false.
        _isFirstTab = false;
    }
    
    void OnEnable()
    {
        PlayerNetStateManager.ForceRefreshByHeartbeat();
        _isFirstTab = true;
        MsgCenter.GUICenter.AddListener(OnMsg, MsgInternalDefine.UIClan);
    }

    void OnDisable()
    {
        _isFirstTab = true;
        MsgCenter.GUICenter.RemoveListener(OnMsg, MsgInternalDefine.UIClan);
    }

    void OnMsg(MsgBase msg)
    {
        //保证只在view显示的时候才响应事件
        if (this == null)
        {
            return;
        }
        UIClanMsg uiMsg = msg as UIClanMsg;
        if (uiMsg == null)
            return;
        switch (uiMsg.msgType)
        {
            case MsgUIClanDefine.OperationResult:
                UIClanMsg.OperationResult operation = (UIClanMsg.OperationResult)(uiMsg.msgBody);
                switch (operation.Operation)
                {
                    case ClanMailMessageType.JoinIn:
                    case ClanMailMessageType.JoinInBeinvited:
                        if (operation.Result)
                        {
                            UIManager.Instance.ReturnView();
                        }
                        else
                        {
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                    Localization.instance.Get(
                                                                        "HINT_CLIENT_ALLIANCE_JOIN_FAILED"),
                                                                    Color.white, false, 0.0f);
                        }
                        break;
                    case ClanMailMessageType.Fire:
                        panelClanDetails.RefreshMyClan();                        
                        break;
                    case ClanMailMessageType.Appoint:
                        Debug.Log(ClanMailMessageType.Appoint);
                        // After an appoint result the invite tab button is hidden without checking
                        // the new role.
                        ButtonInvite.gameObject.SetActive(false);
                        break;
                }
                break;
            case MsgUIClanDefine.LeaveClan:
                UIManager.Instance.ReturnView();
                break;
            default:
                break;
        }
    }
}
