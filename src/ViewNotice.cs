/*
 * Drives the notice window, whose Activity, Notification and Reward tabs each have their own panel
 * and new-item button. OpenView stores whether to jump to the activity tab and clears the
 * manager's two read-id lists. CloseView sends each of those lists that is not empty to the server
 * in its own mark-read message. RefreshView first drops expired reward records, then shows one
 * panel and updates the new markers from the manager's read status. An onNoticeMessageChanged UI
 * message re-runs the current panel's OpenView with -1 without changing tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewNotice")]
class ViewNotice : ViewBase
{
    private enum TabType
    {
        Activity,
        Notification,
        Reward
    }

    public ItemButton TabActivity;
    public ItemButton TabNotification;
    public ItemButton TabReward;

    public PanelNoticeActivity PanelNoticeActivity;
    public PanelNoticeNotification PanelNoticeNotification;
    public PanelNoticeReward PanelNoticeReward;

    public NoticeNewButton ActivityNewButton;
    public NoticeNewButton NotificationNewButton;
    public NoticeNewButton RewardNewButton;

    private TabType _currentTab;
    /// <summary>
    /// Set by OpenView and consumed by the next RefreshView, which then forces the activity tab
    /// once.
    /// </summary>
    private bool _isJumpToActivity;

    public void OpenView(bool isJumpToActivity = false)
    {
        _isJumpToActivity = isJumpToActivity;
        ActiveAnim(true, false, false);
        NoticeDataManager.Instance.NotificationReadedRecordIds.Clear();
        NoticeDataManager.Instance.ActivityReadedRecordIds.Clear();
    }

    /// <summary>
    /// The UI listener is added in Awake, which Unity runs once per component, rather than on each
    /// opening.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        MsgCenter.GUICenter.AddListener(OnGUIMessage, MsgInternalDefine.UI);
    }

    private void OnGUIMessage(MsgBase note)
    {
        // Unity's overloaded null check makes the handler return early for a destroyed component
        // whose listener is still registered.
        if (this==null)
        {
            return;
        }
        var msg = note as MsgUI;
        if (msg != null)
        {
            switch (msg.msgType)
            {
                case MsgUIDefine.onNoticeMessageChanged:
                    RefreshButtonReadStatus();
                    // Reloads the current panel with -1, unlike the 0 or 1 that RefreshView
                    // passes; the Reward panel's OpenView takes no argument.
                    switch (_currentTab)
                    {
                        case TabType.Activity:
                            PanelNoticeActivity.OpenView(-1);
                            break;
                        case TabType.Notification:
                            PanelNoticeNotification.OpenView(-1);
                            break;
                        case TabType.Reward:
                            PanelNoticeReward.OpenView();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
            }
        }
    }

    public override void RefreshView()
    {
        base.RefreshView();
        // Runs before the tab handling, so expired rewards are gone before the Reward panel reads
        // the records.
        CheckRewardForDelete();

        // The jump path ignores the stored tab, sets it to Activity and opens the activity panel
        // with 1 instead of 0. The flag is cleared first so later refreshes take the normal path.
        if (_isJumpToActivity)
        {
            _isJumpToActivity = false;
            _currentTab = TabType.Activity;
            SetTabSelected(TabType.Activity);
            PanelNoticeNotification.gameObject.SetActive(false);
            PanelNoticeReward.gameObject.SetActive(false);
            PanelNoticeActivity.gameObject.SetActive(true);
            PanelNoticeActivity.OpenView(1);
        }
        else
        {
            SetTabSelected(_currentTab);
            // Each case hides the other two panels before showing its own, so exactly one panel is
            // active.
            switch (_currentTab)
            {
                case TabType.Activity:
                    PanelNoticeNotification.gameObject.SetActive(false);
                    PanelNoticeReward.gameObject.SetActive(false);
                    PanelNoticeActivity.gameObject.SetActive(true);

                    PanelNoticeActivity.OpenView(0);
                    break;

                case TabType.Notification:
                    PanelNoticeActivity.gameObject.SetActive(false);
                    PanelNoticeReward.gameObject.SetActive(false);
                    PanelNoticeNotification.gameObject.SetActive(true);
                    PanelNoticeNotification.OpenView(0);
                    break;

                case TabType.Reward:
                    PanelNoticeActivity.gameObject.SetActive(false);
                    PanelNoticeNotification.gameObject.SetActive(false);
                    PanelNoticeReward.gameObject.SetActive(true);
                    PanelNoticeReward.OpenView();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        RefreshButtonReadStatus();
    }

    /// <summary>
    /// Removes from the returned list every record whose OverTime is earlier than the
    /// server-adjusted time. Example: with three records, two of them past their OverTime,
    /// RemoveAll returns 2 and the notice button is refreshed with false; if none have expired,
    /// nothing else happens.
    /// </summary>
    private void CheckRewardForDelete()
    {
        List<ActivityBonusRecord> records = NoticeDataManager.Instance.GetActivityBonusRecordList();
        DateTime serverTime = TimerManager.GetDateTimeAdjustWithServer();

             int count = records.RemoveAll(record => record.OverTime.CompareTo(serverTime) < 0);
            
            if (count > 0)
            {
                //如果之前有红点，但是服务器推送了一条过期的记录，这样会导致右上角出现红点
                //而且点击之后又不会消失
                //所以这里进行处理
                NoticeDataManager.Instance.RefreshNoticeButton(false);
            }
    }

    /// <summary>
    /// A false read status means unread, so that tab's new marker is shown.
    /// </summary>
    public void RefreshButtonReadStatus()
    {
        ActivityNewButton.SetNewVisible(!NoticeDataManager.Instance.NoticeReadStatus.ActivityReadStatus);
        NotificationNewButton.SetNewVisible(!NoticeDataManager.Instance.NoticeReadStatus.NotificationReadStatus);
        RewardNewButton.SetNewVisible(!NoticeDataManager.Instance.NoticeReadStatus.RewardReadStatus);
    }

    protected override void Init()
    {
        base.Init();
        // Activity is the starting tab.
        _currentTab = TabType.Activity;
        TabActivity.SetBtnCallback((int) TabType.Activity, OnTabChanged);
        TabNotification.SetBtnCallback((int) TabType.Notification, OnTabChanged);
        TabReward.SetBtnCallback((int) TabType.Reward, OnTabChanged);
    }

    /// <summary>
    /// The new tab is checked and stored before RefreshView runs; picking the tab already shown
    /// does nothing.
    /// </summary>
    private void OnTabChanged(int idx)
    {
        TabType type = (TabType) idx;
        if (_currentTab != type)
        {
            SetTabSelected(type);
            _currentTab = type;

            RefreshView();
        }
    }

    /// <summary>
    /// Ticks the tab's checkbox if the button has one; an unknown TabType throws.
    /// </summary>
    private void SetTabSelected(TabType type)
    {
        ItemButton button = null;

        switch (type)
        {
            case TabType.Activity:
                button = TabActivity;
                break;
            case TabType.Notification:
                button = TabNotification;
                break;
            case TabType.Reward:
                button = TabReward;
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }
        if (button != null)
        {
            UICheckbox uiCheckBox = button.gameObject.GetComponent<UICheckbox>();
            
            if (uiCheckBox)
            {
                uiCheckBox.isChecked = true;
            }
        }
    }

    /// <summary>
    /// Each read-id list is sent only when it is non-null and non-empty, as an array built with
    /// ToArray together with the player id, through SendMessageImmediately. The lists are not
    /// cleared here, only by the next OpenView.
    /// </summary>
    protected override void CloseView(int idx)
    {
        base.CloseView(idx);
        if (NoticeDataManager.Instance.NotificationReadedRecordIds != null
          && NoticeDataManager.Instance.NotificationReadedRecordIds.Count > 0)
        {
            var message = Message.MessageFactory.NewMessage(Message.MessageType.CG_MARK_NOTICE_READ) as Message.CgMarkNoticeRead;
            message.ReadArray = NoticeDataManager.Instance.NotificationReadedRecordIds.ToArray();
            message.PlayerId = MapDataCollection.PlayerId;
            NetMessageCenter.Instance.SendMessageImmediately(message);
        }

        if (NoticeDataManager.Instance.ActivityReadedRecordIds != null
          && NoticeDataManager.Instance.ActivityReadedRecordIds.Count > 0)
        {
            var message = Message.MessageFactory.NewMessage(Message.MessageType.CG_MARK_ACTIVITY_NOTICE_READ) as Message.CgMarkActivityNoticeRead;
            message.ReadArray = NoticeDataManager.Instance.ActivityReadedRecordIds.ToArray();
            message.PlayerId = MapDataCollection.PlayerId;
            NetMessageCenter.Instance.SendMessageImmediately(message);
        }
    }
}
