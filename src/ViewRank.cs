/*
 * Shows ranking lists in three tabs (player, clan, activity), plus a clan or player detail panel
 * opened from a list entry. Tab presses go through OnTabChanged to RefreshView, which shows one
 * tab's panel and hides the others. Each tab has a one-shot force flag. On the first visit after
 * the view is enabled or disabled, the panel is hidden, marked waiting and refreshed with
 * Refresh(true) after 0.3 seconds; later visits refresh it at once. While enabled, the view
 * listens for rank and clan messages that open the detail panel, open or close the challenge
 * detail, or leave after joining a clan.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal class ViewRank : ViewBase
{
    public ItemButton TabRankClan;
    public ItemButton TabRankPlayer;
    public ItemButton TabRankActivity;
    public PanelRankClan PanelRankClan;
    public PanelRankPlayer PanelRankPlayer;
    public PanelRankActivity PanelRankActivity;
    public PanelClanDetails PanelClanDetails;
    public PanelRankChallengeDetail PanelRankChallengeDetail;
    public ADInfomation ClanAD;
    public ADInfomation ActicityAD;
    public PanelRankPlayerPopupMenu PanelRankPlayerPopupMenu;

    // Data
    private TabType _currentTab = TabType.RankPlayer;
    /// <summary>
    /// One-shot flag per tab, indexed by TabType value. True sends the next RefreshView of that tab
    /// down the delayed, forced path.
    /// </summary>
    private bool[] _forceRefresh = {true, true, true};

    protected override void Init()
    {
        base.Init();
        // Each tab passes its TabType value as the button index, which OnTabChanged casts back.
        TabRankClan.SetBtnCallback((int) TabType.RankClan, OnTabChanged);
        TabRankPlayer.SetBtnCallback((int) TabType.RankPlayer, OnTabChanged);
        TabRankActivity.SetBtnCallback((int) TabType.RankActivity, OnTabChanged);

        // The player and activity panels share one popup menu instance.
        PanelRankPlayer.PanelRankPlayerPopupMenu = PanelRankPlayerPopupMenu;
        PanelRankActivity.PanelRankPlayerPopupMenu = PanelRankPlayerPopupMenu;
    }

    private void OnTabChanged(int idx)
    {
        TabType newTab = (TabType) idx;
        // Leaving a tab whose data is still pending is refused, and that tab's checkbox is ticked
        // again. Pressing the current tab always passes and refreshes it.
        if (_currentTab != newTab && !CanChangeTab(_currentTab))
        {
            SetTabSelected(_currentTab);
            return;
        }
        _currentTab = newTab;
        RefreshView();
    }

    private bool CanChangeTab(TabType type)
    {
        // True when neither the given tab's panel nor the detail panel is waiting for data. The
        // activity tab checks only the detail panel.
        switch (type)
        {
            case TabType.RankPlayer:
                return !PanelRankPlayer.IsWaitForData && !PanelClanDetails.IsWaitForData;
            case TabType.RankClan:
                return !PanelRankClan.IsWaitForData && !PanelClanDetails.IsWaitForData;
            case TabType.RankActivity:
                return !PanelClanDetails.IsWaitForData;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
    }

    private void SetTabSelected(TabType type)
    {
        ItemButton tab = null;
        switch (type)
        {
            case TabType.RankPlayer:
                tab = TabRankPlayer;
                break;
            case TabType.RankClan:
                tab = TabRankClan;
                break;
            case TabType.RankActivity:
                tab = TabRankActivity;
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        // tab is always set here because the default case throws. A tab without a UICheckbox is
        // left unchanged.
        if (tab != null)
        {
            UICheckbox cb = tab.gameObject.GetComponent<UICheckbox>();
            if (cb)
            {
                cb.isChecked = true;
            }
        }
    }

    private bool GetRefreshForceAndSetToFalse(TabType type)
    {
        // Returns the flag and clears it, so only the first call after ResetForce yields true. For
        // example, the first Clan visit gets true and the next gets false.
        int index = (int) type;
        DebugLog.Assert(index < _forceRefresh.Length);
        bool rst = _forceRefresh[index];
        _forceRefresh[index] = false;
        return rst;
    }

    private void ResetForce()
    {
        // Called from both OnEnable and OnDisable, so every reopening of the view refetches all
        // tabs.
        for (int i = _forceRefresh.Length - 1; i >= 0; --i)
        {
            _forceRefresh[i] = true;
        }
    }

    public void OpenView()
    {
        ActiveAnim();
    }

    public override void RefreshView()
    {
        base.RefreshView();
        // The activity tab shows the dynamic rank title when one exists, otherwise a localized
        // fallback.
        TabRankActivity.SetLabelText(RankManager.Instance.HasDynamicRank
            ? RankManager.Instance.DynamicRankTitle
            : Localization.instance.Get("NO_ACTIVITY_RANK"));
        // Hiding the return button and the detail panel here is what takes the view back from a
        // detail page to the list.
        btnReturn.SetBtnCallback(0, ReturnView);
        btnReturn.gameObject.SetActive(false);
        NGUITools.SetActive(PanelClanDetails.gameObject, false);

        switch (_currentTab)
        {
            case TabType.RankClan:
            {
                bool refreshForce = GetRefreshForceAndSetToFalse(_currentTab);
                // On the forced path the panel stays hidden and marked waiting. CanChangeTab then
                // blocks leaving this tab until the panel's waiting flag is cleared.
                if (refreshForce)
                {
                    PanelRankClan.gameObject.SetActive(false);
                    PanelRankClan.IsWaitForData = true;
                    StartCoroutine(DelayRefresh(_currentTab));
                }                    
                else
                {
                    PanelRankClan.gameObject.SetActive(true);
                    PanelRankClan.Refresh();
                }
                PanelRankActivity.gameObject.SetActive(false);
                PanelRankPlayer.gameObject.SetActive(false);
                // The clan tab is the only one that shows the clan ad.
                ClanAD.gameObject.SetActive(true);
                ClanAD.FillData(NoticeDataManager.NoticeAdTypeDefine.RankClan);
                ActicityAD.gameObject.SetActive(false);
                PanelRankChallengeDetail.gameObject.SetActive(false);
                break;
            }
            case TabType.RankPlayer:
            {
                bool refreshForce = GetRefreshForceAndSetToFalse(_currentTab);
                if (refreshForce)
                {
                    PanelRankPlayer.gameObject.SetActive(false);
                    PanelRankPlayer.IsWaitForData = true;
                    StartCoroutine(DelayRefresh(_currentTab));
                }                    
                else
                {
                    PanelRankPlayer.gameObject.SetActive(true);
                    PanelRankPlayer.Refresh();
                }
                PanelRankActivity.gameObject.SetActive(false);
                PanelRankClan.gameObject.SetActive(false);
                ClanAD.gameObject.SetActive(false);
                ActicityAD.gameObject.SetActive(false);
                PanelRankChallengeDetail.gameObject.SetActive(false);
                break;
            }
            case TabType.RankActivity:
            {
                bool refreshForce = GetRefreshForceAndSetToFalse(_currentTab);
                if (refreshForce)
                {
                    PanelRankActivity.gameObject.SetActive(false);
                    PanelRankActivity.IsWaitForData = true;
                    StartCoroutine(DelayRefresh(_currentTab));
                }                    
                else
                {
                    PanelRankActivity.gameObject.SetActive(true);
                    PanelRankActivity.Refresh();
                }
                PanelRankClan.gameObject.SetActive(false);
                PanelRankPlayer.gameObject.SetActive(false);
                ClanAD.gameObject.SetActive(false);
                // The activity ad is shown and filled only while a dynamic rank exists.
                ActicityAD.gameObject.SetActive(RankManager.Instance.HasDynamicRank);
                if (RankManager.Instance.HasDynamicRank)
                {
                    ActicityAD.FillData(NoticeDataManager.NoticeAdTypeDefine.RankActivity);
                }
                PanelRankChallengeDetail.gameObject.SetActive(false);
                break;
            }
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private IEnumerator DelayRefresh(TabType type)
    {
        // Waits 0.3 seconds before the forced Refresh(true). The tab type is captured when the
        // coroutine starts, so a later tab change does not redirect it.
        yield return new UnityEngine.WaitForSeconds(0.3f);
        switch (type)
        {
            case TabType.RankPlayer:
                PanelRankPlayer.Refresh(true);
                break;
            case TabType.RankClan:
                PanelRankClan.Refresh(true);
                break;
            case TabType.RankActivity:
                PanelRankActivity.Refresh(true);
                break;
        }
    }

    protected override void ReturnView(int idx)
    {
        // An active detail panel means the return button goes back to the current tab's list
        // instead of closing the view.
        if (PanelClanDetails.gameObject.activeSelf)
        {
            RefreshView();
        }
        else
        {
            base.ReturnView(idx);
        }
    }

    private void OnEnable()
    {
        // Listeners are added on enable and removed on disable in matching pairs, so a disabled
        // view receives no messages.
        MsgCenter.GUICenter.AddListener(OnMsg, MsgInternalDefine.UIRank);
        MsgCenter.GUICenter.AddListener(OnClanMsg, MsgInternalDefine.UIClan);
        ResetForce();
    }

    private void OnDisable()
    {
        MsgCenter.GUICenter.RemoveListener(OnMsg, MsgInternalDefine.UIRank);
        MsgCenter.GUICenter.RemoveListener(OnClanMsg, MsgInternalDefine.UIClan);
        ResetForce();
    }

    void OnClanMsg(MsgBase msg)
    {
        // A destroyed Unity object compares equal to null, so a message that reaches a destroyed
        // view is ignored.
        if (this == null) return;
        UIClanMsg msgClan = msg as UIClanMsg;

        if (msgClan != null)
        {
            switch (msgClan.msgType)
            {
                case MsgUIClanDefine.ViewClanDetail:
                {
                    // Only a ClanInfoMacro body opens the detail panel; any other body changes
                    // nothing.
                    Message.ClanInfoMacro info = msgClan.msgBody as Message.ClanInfoMacro;
                    if (info != null)
                    {
                        btnReturn.gameObject.SetActive(true);
                        PanelRankPlayer.gameObject.SetActive(false);
                        PanelRankClan.gameObject.SetActive(false);
                        ClanAD.gameObject.SetActive(false);
                        ActicityAD.gameObject.SetActive(false);
                        PanelRankActivity.gameObject.SetActive(false);
                        PanelClanDetails.RefreshClan(info);
                    }
                }
                    break;
                case MsgUIClanDefine.OperationResult:
                {
                    // The body is cast directly, so it must be an OperationResult.
                    UIClanMsg.OperationResult ret = (UIClanMsg.OperationResult)msgClan.msgBody;
                    if (ret.Result)
                    {
                        // A successful join, either by request or by invitation, switches to
                        // ViewInterface.
                        if (ret.Operation == ClanMailMessageType.JoinIn
                            || ret.Operation == ClanMailMessageType.JoinInBeinvited)
                        {
                            UIManager.Instance.GotoView(typeof(ViewInterface), true);
                        }
                    }
                }
                    break;
            }
        }
    }

    private void OnMsg(MsgBase msg)
    {
        if (this == null) return;
        UIRankMsg msgRank = msg as UIRankMsg;

        if (msgRank != null)
        {
            switch (msgRank.msgType)
            {
                case MsgUIRankDefine.ViewClanDetail:
                {
                    // Clan rows open the details by clan id, and player and activity rows open
                    // them by player id. Any other body type changes nothing.
                    if (msgRank.msgBody is Message.AllianceRankingsMacro)
                    {
                        Message.AllianceRankingsMacro info = msgRank.msgBody as Message.AllianceRankingsMacro;
                        btnReturn.gameObject.SetActive(true);
                        PanelRankPlayer.gameObject.SetActive(false);
                        PanelRankClan.gameObject.SetActive(false);
                        PanelRankActivity.gameObject.SetActive(false);
                        PanelClanDetails.RefreshByClanId(info.AllianceId);
                        ClanAD.gameObject.SetActive(false);
                        ActicityAD.gameObject.SetActive(false);
                        PanelRankChallengeDetail.gameObject.SetActive(false);
                    }
                    else if (msgRank.msgBody is Message.PlayerRankingsMacro)
                    {
                        Message.PlayerRankingsMacro info = msgRank.msgBody as Message.PlayerRankingsMacro;
                        btnReturn.gameObject.SetActive(true);
                        PanelRankPlayer.gameObject.SetActive(false);
                        PanelRankClan.gameObject.SetActive(false);
                        PanelRankActivity.gameObject.SetActive(false);
                        PanelClanDetails.RefreshByPlayerId(info.PlayerId);
                        ClanAD.gameObject.SetActive(false);
                        ActicityAD.gameObject.SetActive(false);
                        PanelRankChallengeDetail.gameObject.SetActive(false);
                    }
                    else if (msgRank.msgBody is Message.ActivityPlayerRankingsMacro)
                    {
                        Message.ActivityPlayerRankingsMacro info = msgRank.msgBody as Message.ActivityPlayerRankingsMacro;
                        btnReturn.gameObject.SetActive(true);
                        PanelRankPlayer.gameObject.SetActive(false);
                        PanelRankClan.gameObject.SetActive(false);
                        PanelRankActivity.gameObject.SetActive(false);
                        PanelClanDetails.RefreshByPlayerId(info.PlayerId);
                        ClanAD.gameObject.SetActive(false);
                        ActicityAD.gameObject.SetActive(false);
                        PanelRankChallengeDetail.gameObject.SetActive(false);
                    }
                }
                    break;
                case MsgUIRankDefine.OpenChallengeDetail:
                {
                    // The challenge detail replaces the player panel. Closing it restores the
                    // panel with a non-forced Refresh.
                    PanelRankPlayer.gameObject.SetActive(false);
                    PanelRankChallengeDetail.Show();
                }
                    break;
                case MsgUIRankDefine.CloseChallengeDetail:
                {
                    PanelRankPlayer.gameObject.SetActive(true);
                    PanelRankPlayer.Refresh();
                    PanelRankChallengeDetail.gameObject.SetActive(false);
                }
                    break;
            }
        }
    }

    public void SetCurrentType(int idx)
    {
        TabType type = (TabType)idx;
        // Only the current tab and the checkboxes change here. No refresh runs and no force flag
        // is used up, so the next RefreshView shows this tab.
        _currentTab = type;

        switch (type)
        {
            case TabType.RankPlayer:
                {
                    // Each tab object must carry a UICheckbox. The other two tabs are unticked
                    // before the chosen one is ticked.
                    TabRankClan.gameObject.GetComponent<UICheckbox>().isChecked = false;
                    TabRankActivity.gameObject.GetComponent<UICheckbox>().isChecked = false;
                    TabRankPlayer.gameObject.GetComponent<UICheckbox>().isChecked = true;
                }
                break;
            case TabType.RankClan:
                {
                    TabRankPlayer.gameObject.GetComponent<UICheckbox>().isChecked = false;
                    TabRankActivity.gameObject.GetComponent<UICheckbox>().isChecked = false;
                    TabRankClan.gameObject.GetComponent<UICheckbox>().isChecked = true;
                }
                break;
            case TabType.RankActivity:
                {
                    TabRankPlayer.gameObject.GetComponent<UICheckbox>().isChecked = false;
                    TabRankClan.gameObject.GetComponent<UICheckbox>().isChecked = false;
                    TabRankActivity.gameObject.GetComponent<UICheckbox>().isChecked = true;
                }
                break;
            default:
                // _currentTab already holds the cast value when this throws for an idx outside 0
                // to 2.
                throw new ArgumentOutOfRangeException("type");
        }
    }

    #region Nest type: TabType

    /// <summary>
    /// Member order fixes the values 0, 1 and 2, which index _forceRefresh and serve as the tab
    /// button indices. Adding a tab also needs a new flag entry.
    /// </summary>
    private enum TabType
    {
        RankPlayer,
        RankClan,
        RankActivity,
    }

    #endregion
}
