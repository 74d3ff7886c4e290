/*
 * Battle-log popup with two tabs, battle reports and challenge reports. Unread counts live in
 * static fields, so they outlast any one view: loot reports add to a plain total, while challenge
 * reports are keyed by battle id so each id counts once. The Add methods either refresh the open
 * view when it already shows the matching tab or raise the counter. RefreshView clears the active
 * tab's counter, updates both badges and shows either the list or the empty tip. While enabled,
 * the view also listens for new-battle-log UI messages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewBattleLog")]
internal class ViewBattleLog : ViewBase
{
    //Tab
    public PanelMsgBattleLogInfo panelBattleLogList;
    public PanelMsgChallengeLogInfo panelChallengeLogList;
    public UILabel noBattleLogTips;
    public ItemButton btnBattleLog;
    public ItemButton btnChallengeLog;

    public enum StateType
    {
        BattleLog = 0,
        ChallengeLog
    }

    public ItemInfoCount BattleCount;
    public ItemInfoCount ChallengeCount;
    private StateType _state;
    /// <summary>
    /// Filled by InitCheckBoxs; RefreshView looks up the active state here, so that tab's button
    /// must have been assigned.
    /// </summary>
    private readonly Dictionary<StateType, UICheckbox> _checkboxes = new Dictionary<StateType, UICheckbox>();

    private static int newLootBattleLogCount;
    /// <summary>
    /// Only the keys are read; the bool values play no part.
    /// </summary>
    private static readonly Dictionary<int, bool> newChallengeLogCount = new Dictionary<int, bool>();

    public static int GetNewMessageCountByType(StateType type)
    {
        switch (type)
        {
            case StateType.ChallengeLog:
                return newChallengeLogCount.Count;

            case StateType.BattleLog:
                return newLootBattleLogCount;

            default:
                return 0;
        }
    }

    public static void SetCleanByType(StateType type)
    {
        switch (type)
        {
            case StateType.ChallengeLog:
                newChallengeLogCount.Clear();
                break;

            case StateType.BattleLog:
                newLootBattleLogCount = 0;
                break;
        }
    }

    public static void AddLootBattleLogCount(int count)
    {
        ViewBattleLog viewBattleLog = UIManager.Instance.GetViewByType(typeof(ViewBattleLog)) as ViewBattleLog;
        // When the view is open on the battle tab the count is dropped, since the refresh shows
        // the new reports at once. Example: with the view on the challenge tab, a call with 3
        // raises the total from 0 to 3.
        if (viewBattleLog != null && viewBattleLog.gameObject.activeSelf && viewBattleLog._state == StateType.BattleLog)
        {
            viewBattleLog.RefreshView();
        }
        else
        {
            newLootBattleLogCount += count;
        }
    }

    public static void AddChallengeLogCount(int battleId)
    {
        ViewBattleLog viewBattleLog = UIManager.Instance.GetViewByType(typeof(ViewBattleLog)) as ViewBattleLog;
        if (viewBattleLog != null && viewBattleLog.gameObject.activeSelf && viewBattleLog._state == StateType.ChallengeLog)
        {
            viewBattleLog.RefreshView();
        }
        else
        {
            // Reporting the same battle id twice still counts as one unread challenge.
            if (!newChallengeLogCount.ContainsKey(battleId))
            {
                newChallengeLogCount.Add(battleId, true);
            }
        }
    }

    public static int GetTotalNewMessageCount()
    {
        return newLootBattleLogCount + newChallengeLogCount.Count;
    }

    protected override void Init()
    {
        base.Init();

        // Button indices 0 and 1 match the StateType values that OnTab casts them to.
        btnBattleLog.SetBtnCallback(0, OnTab);
        btnChallengeLog.SetBtnCallback(1, OnTab);
        InitCheckBoxs();
    }

    public static bool IsBattleLogUnread(int battleId)
    {
        return newChallengeLogCount.ContainsKey(battleId);
    }

    private void InitCheckBoxs()
    {
        if (btnBattleLog != null)
        {
            UICheckbox checkbox = btnBattleLog.GetComponent<UICheckbox>();
            _checkboxes[StateType.BattleLog] = checkbox;
        }
        if (btnChallengeLog != null)
        {
            UICheckbox checkbox = btnChallengeLog.GetComponent<UICheckbox>();
            _checkboxes[StateType.ChallengeLog] = checkbox;
        }

    }

    private void OnTab(int idx)
    {
        var type = (StateType)idx;
        // Clicking the tab already shown does nothing.
        if (_state != type)
        {
            _state = type;
            RefreshView();
        }
    }

    public void OpenView()
    {
        ActiveAnim(true);
        // ActiveAnim has already run RefreshView, which cleared the current tab's counter, before
        // the main interface refreshes its mark.
        var viewInterface = UIManager.Instance.GetViewByType(typeof(ViewInterface)) as ViewInterface;

        if (viewInterface != null)
        {
            viewInterface.RefreshBattleLogMark();
        }
    }

    public StateType GetAcitveTab()
    {
        return _state;
    }

    public override void RefreshView()
    {
        base.RefreshView();

        if (_checkboxes[_state] != null)
        {
            _checkboxes[_state].isChecked = true;
        }
        // Clearing comes before the badges are read, so the active tab's badge always shows 0.
        SetCleanByType(_state);
        noBattleLogTips.gameObject.SetActive(false);
        BattleCount.SetInfo(GetNewMessageCountByType(StateType.BattleLog), true, false);
        ChallengeCount.SetInfo(GetNewMessageCountByType(StateType.ChallengeLog), true, false);

        switch (_state)
        {
            case StateType.BattleLog:
                {
                    var battleReportLogs = BattleLogManager.Instance.GetBattleReportLogs();
                    panelChallengeLogList.gameObject.SetActive(false);
                    // Both tabs follow one pattern: hide the other list, then show either the
                    // empty tip or this tab's list filled with the manager's logs.
                    if (battleReportLogs.Count <= 0)
                    {
                        noBattleLogTips.gameObject.SetActive(true);
                        panelBattleLogList.gameObject.SetActive(false);
                    }
                    else
                    {
                        panelBattleLogList.Active();
                        panelBattleLogList.RefreshItemsByData(battleReportLogs);
                    }
                    break;
                }
            case StateType.ChallengeLog:
                {
                    var challengeReportLogs = BattleLogManager.Instance.GetChallengeReportLogs();
                    panelBattleLogList.gameObject.SetActive(false);
                    if (challengeReportLogs.Count <= 0)
                    {
                        noBattleLogTips.gameObject.SetActive(true);
                        panelChallengeLogList.gameObject.SetActive(false);
                    }
                    else
                    {
                        panelChallengeLogList.Active();
                        panelChallengeLogList.RefreshItemsByData(challengeReportLogs);
                    }
                    break;
                }
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    private void OnEnable()
    {
        // The listener is tied to enable and disable, so a hidden view gets no messages.
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
    }

    private void OnDisable()
    {
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
    }

    private void OnUIMsg(MsgBase msg)
    {
        // Unity's overloaded comparison makes this true for a destroyed component.
        if (this == null)
        {
            return;
        }
        var msgUI = msg as MsgUI;
        if (msgUI != null)
        {
            switch (msgUI.msgType)
            {
                case MsgUIDefine.onNewBattleLog:
                    // Refreshes the battle list whichever tab is active.
                    panelBattleLogList.RefreshItemsByData(BattleLogManager.Instance.GetBattleReportLogs());
                    break;

                default:
                    break;
            }
        }
    }

    public override void OnActiveAnimatinStart()
    {
        base.OnActiveAnimatinStart();
        // The battle list panel is turned off when the animation starts; OnActiveAnimationFinish
        // turns on only the active tab's panel.
        panelBattleLogList.EnableUiPanel(false);
    }

    public override void OnActiveAnimationFinish()
    {
        base.OnActiveAnimationFinish();
        switch (_state)
        {
            case StateType.ChallengeLog:
                panelChallengeLogList.EnableUiPanel(true);
                break;

            case StateType.BattleLog:
                panelBattleLogList.EnableUiPanel(true);
                break;

            default:
                break;
        }
    }
}
