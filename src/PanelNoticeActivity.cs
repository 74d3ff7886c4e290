/*
 * Drives the activity tab of a notice screen. It rebuilds a grid of buttons from
 * NoticeDataManager: button 0 is the continuous-login bonus, and button i shows activity record
 * i-1. It then shows the content for the chosen button. Selecting a button swaps between the
 * reward panel and the common content panel, marks activities read, sets up an action button and
 * arms a countdown that Update refreshes. Claim and jump clicks send network messages or open
 * other views, and OpenView resets the shown index before FillDatas rebuilds everything from
 * current data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

class PanelNoticeActivity : ItemBase
{
    //button panel
    public UIGrid ButtonGridPanel;

    //content panel
    public NoticeContentItem NoticeContentItem;
    public ItemButton NoticeActiveButton;
    public GameObject NoticeActiveRemainTime;
    public UILabel RemainTimeLabel;

    //reward panel
    public NoticeLoginReward NoticeLoginReward;

    /// <summary>
    /// The bonus uses PanelContentReward and activities use PanelContentCommon; after a selection
    /// exactly one of the two is active.
    /// </summary>
    public GameObject PanelContentCommon;
    public GameObject PanelContentReward;
    public GameObject RewardedObject;
    /// <summary>
    /// VipObject and VipNumber show the VIP crystal amount of the current login reward day.
    /// </summary>
    public GameObject VipObject;
    public UILabel VipNumber;


    /// <summary>
    /// Button number the panel returns to on rebuild: 0 is the login bonus and 1..N are activities.
    /// It is kept when OpenView is called with -1.
    /// </summary>
    private int _currentItemNumber = 0;
    /// <summary>
    /// Index whose content is currently shown; -1 means none, so the next OnButtonClick always
    /// refills.
    /// </summary>
    private int _currentIdx = -1;

    /// <summary>
    /// The numeric values must match the JumpButtonType stored on each activity record, because
    /// that value is cast straight to this enum.
    /// </summary>
    public enum NoticeButtonJumpTypeDefine
    {
        None,
        ShopTreasure,
        RankPlayer,
        RankClan,
        Task,
        Stage,
        Option,
        RankActivity,
        OpenUrl,
    }

    /// <summary>
    /// Jump target of the shown activity, read again when the action button is clicked.
    /// </summary>
    NoticeButtonJumpTypeDefine _jumpType;
    /// <summary>
    /// Status flag of the shown activity; Update runs the countdown only while both this and
    /// _beginRemainTime are true.
    /// </summary>
    bool _status = false;
    bool _beginRemainTime = false;
    /// <summary>
    /// End of the running activity as returned by TimerManager.GetSecondFromDateTime; Update
    /// subtracts GetSecondFromTodayDateTime from it.
    /// </summary>
    long _overTimeSeconds;

    public void OpenView(int num = 0)
    {
        // Passing -1 keeps the previous selection; any other value becomes the button to open, and
        // FillDatas checks it against the list.
        if (num != -1) //force open
        {
            this._currentItemNumber = num;
        }

        // Resetting to -1 stops OnButtonClick from skipping the refill when the same button is
        // chosen again.
        this._currentIdx = -1; //clear now index
        this._status = false;
        this.ButtonGridPanel.repositionNow = true;

        this.FillDatas();
    }

    /// <summary>
    /// Rebuilds the grid from scratch: it destroys old buttons, creates the bonus button under name
    /// 0 and one button per activity record, then selects _currentItemNumber.
    /// </summary>
    public void FillDatas()
    {
        //remove all button item
        this.RemoveButtonItems();

        //clear content item
        this.NoticeContentItem.ClearData();

        //first add login bonus item
        NoticeButtonItem bonusItem = this.GetComponentWithItem(0);
        bonusItem.Label.text = Localization.instance.Get("EVERYDAY_REWARD_TITLE");
        bonusItem.HotIcon.gameObject.SetActive(false);
        // The bonus keeps its new marker until the login reward has been claimed.
        bonusItem.SetNewVisible(!NoticeDataManager.Instance.ContinuousLoginRecord.Claimed);
        bonusItem.SetBtnCallback(0, OnButtonClick);

        //fill data
        for (int i = 1; i <= NoticeDataManager.Instance.GetActivityRecordList().Count; ++i)
        {
            // Button i shows record i-1 and passes i to the callback, so both the click index and
            // the object name carry the button number that OnButtonClick parses back.
            NoticeButtonItem item = this.GetComponentWithItem(i);
            item.Label.text = NoticeDataManager.Instance.GetActivityRecordList()[i - 1].ShortTitle;
            item.HotIcon.gameObject.SetActive(NoticeDataManager.Instance.GetActivityRecordList()[i - 1].Hot);
            item.SetNewVisible(!NoticeDataManager.Instance.GetActivityRecordList()[i - 1].Read);
            item.SetBtnCallback(i, OnButtonClick);
        }

        //set drag
        this.ButtonGridPanel.GetComponent<UIDraggablePanel>().SetDragAmount(0.5f, 0f, false);

        //goto init content
        if (NoticeDataManager.Instance.GetActivityRecordList().Count > 0)
        {
            // Valid numbers are 0..Count because 0 is the bonus. For example, with 3 activities, 3
            // opens the last one and 5 falls back to 0.
            if (_currentItemNumber <= NoticeDataManager.Instance.GetActivityRecordList().Count)
                this.OnButtonClick(_currentItemNumber);
            else
            {
                this._currentItemNumber = 0;
                this.OnButtonClick(_currentItemNumber);
            }
        }
        else
        {
            // With no activities only the bonus button exists, so the selection resets to 0.
            this._currentItemNumber = 0;
            this.OnButtonClick(_currentItemNumber);
        }


    }

    /// <summary>
    /// Shows the content for one button. The number is stored first so that a later rebuild returns
    /// here even when the content is already shown and the method returns early.
    /// </summary>
    void OnButtonClick(int idx)
    {
        this._currentItemNumber = idx;
        if (this._currentIdx == idx) //not need goto fill content
            return;

        this._currentIdx = idx;
        // Button 0 is the login bonus: it uses the reward panel, and the action button claims the
        // reward.
        if (idx == 0)//bonus
        {
            this.NoticeActiveButton.SetLabelText(Localization.instance.Get("ACHIEVEMENT_INTERFACE_CLAIM"));
            this.NoticeActiveButton.SetBtnCallback(0, OnRewardButtonClick);

            this.PanelContentCommon.SetActive(false);
            this.PanelContentReward.SetActive(true);

            // Buttons are named with their number by GetComponentWithItem, so the parsed name
            // tells which one to highlight.
            foreach (Transform item in this.ButtonGridPanel.transform)
            {
                int pidx = int.Parse(item.gameObject.name);
                item.gameObject.GetComponent<NoticeButtonItem>().Selected = (pidx == idx);
            }

            this.NoticeContentItem.ClearData();
            this.NoticeActiveRemainTime.SetActive(false);
            this.NoticeActiveButton.gameObject.SetActive(true);
            // Gray background once claimed, blue while the claim is still open.
            this.NoticeActiveButton.background.spriteName = NoticeDataManager.Instance.ContinuousLoginRecord.Claimed ? "BtnGray" : "BtnBlue";

            if (NoticeDataManager.Instance.ContinuousLoginRecord != null)
            {
                this.NoticeLoginReward.FillData(NoticeDataManager.Instance.ContinuousLoginRecord);
            }

            if (NoticeDataManager.Instance.ContinuousLoginRecord.Claimed)
            {
                //rewarded
                this.RewardedObject.SetActive(true);
                this.VipObject.SetActive(false);
            }
            else
            {
                //not rewarded
                this.VipObject.SetActive(false);
                this.RewardedObject.SetActive(false);

                // The VIP crystal extra is shown only when VIP time remains and the day's entry
                // gives a positive amount.
                if (VipManager.Instance.GetRemainSeconds() > 0)
                {
                    // The day's entry is read under key CurrentDay; once CurrentDay reaches the
                    // number of keys it reads key 7 instead. For example, with 7 keys and
                    // CurrentDay 9 it reads key 7, and with CurrentDay 3 it reads key 3.
                    int vipcount = NoticeDataManager.Instance.ContinuousLoginRecord.CurrentDay >= NoticeDataManager.Instance.ContinuousLoginRecord.BonusMap.Keys.Count ?
                        NoticeDataManager.Instance.ContinuousLoginRecord.BonusMap[7].VipCrystal : NoticeDataManager.Instance.ContinuousLoginRecord.BonusMap[NoticeDataManager.Instance.ContinuousLoginRecord.CurrentDay].VipCrystal;
                    if (vipcount > 0)
                    {
                        this.VipNumber.text = vipcount.ToString();
                        this.VipObject.SetActive(true);
                    }
                }

            }

            // Returning here keeps the bonus path away from the activity lookups below, which
            // index the list by idx-1 and would be out of range at -1.
            return;
        }

        //not bonus
        this.PanelContentCommon.SetActive(true);
        this.PanelContentReward.SetActive(false);

        //goto judge which button
        foreach (Transform item in this.ButtonGridPanel.transform)
        {
            int pidx = int.Parse(item.gameObject.name);
            item.gameObject.GetComponent<NoticeButtonItem>().Selected = (pidx == idx);
            if (pidx == idx)
            {
                item.gameObject.GetComponent<NoticeButtonItem>().SetNewVisible(false);
            }
        }

        //goto fill content
        this.NoticeContentItem.ClearData();

        //set current activity read
        if (!NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].Read)
        {
            NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].Read = true;
            NoticeDataManager.Instance.ActivityReadedRecordIds.Add(NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].Id);
            NoticeDataManager.Instance.RefreshNoticeButton(false);
        }

        this.NoticeContentItem.FillData(NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].LongTitle,
            NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].Content);

        // The record's numeric jump type is cast to the enum; a value outside it reaches the
        // default case and gets an empty label.
        this._jumpType = (NoticeButtonJumpTypeDefine)NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].JumpButtonType;
        this._status = NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].Status;
        // A None jump type hides the action button. Its callback is still replaced, so the bonus
        // claim handler set in the bonus branch no longer sits on it.
        if (this._jumpType != NoticeButtonJumpTypeDefine.None)
        {
            this.NoticeActiveButton.gameObject.SetActive(true);

            switch (this._jumpType)
            {
                case NoticeButtonJumpTypeDefine.None:
                    break;
                case NoticeButtonJumpTypeDefine.ShopTreasure:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("FUNC_SHOP"));
                    break;
                case NoticeButtonJumpTypeDefine.RankPlayer:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("RANK_PLAYERS"));
                    break;
                case NoticeButtonJumpTypeDefine.RankClan:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("RANK_ALLIANCES"));
                    break;
                case NoticeButtonJumpTypeDefine.Task:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("TIME_QUEST"));
                    break;
                case NoticeButtonJumpTypeDefine.Stage:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("BUTTON_ATTACK_TEXT"));
                    break;
                case NoticeButtonJumpTypeDefine.Option:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("SETTING_LABEL"));
                    break;
                case NoticeButtonJumpTypeDefine.RankActivity:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("NO_ACTIVITY_RANK"));
                    break;
                case NoticeButtonJumpTypeDefine.OpenUrl:
                    this.NoticeActiveButton.SetLabelText(Localization.instance.Get("NOTIFY_GOTO_URL"));
                    break;
                default:
                    this.NoticeActiveButton.SetLabelText(string.Empty);
                    break;
            }
            this.NoticeActiveButton.background.spriteName = "BtnBlue";
            this.NoticeActiveButton.SetBtnCallback((int)this._jumpType, OnJumpButtonClick);
        }
        else
        {
            this.NoticeActiveButton.gameObject.SetActive(false);
            this.NoticeActiveButton.SetBtnCallback((int)this._jumpType, OnJumpButtonClick);
        }

        // Only records with Status true show the remaining-time row; FillRemainTime decides
        // between a countdown and a fixed text.
        if (NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].Status == true)
        {
            this.NoticeActiveRemainTime.SetActive(true);
            this.FillRemainTime(NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].ActivityStartTime,
                NoticeDataManager.Instance.GetActivityRecordList()[idx - 1].ActivityOverTime);
        }
        else
        {
            this.NoticeActiveRemainTime.SetActive(false);
            this.RemainTimeLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Compares server-adjusted now with the activity window. Before the start it shows a
    /// begin-soon text and after the end a finished text. In between it stores the end in seconds
    /// and lets Update count down.
    /// </summary>
    void FillRemainTime(DateTime startTime, DateTime overTime)
    {
        DateTime now = TimerManager.GetDateTimeAdjustWithServer();
        if (DateTime.Compare(now, startTime) < 0) //active not begin
        {
            this._beginRemainTime = false;
            this.RemainTimeLabel.text = Localization.instance.Get("ACTIVITY_BEGIN_SOON");
        }
        else if (DateTime.Compare(now, overTime) > 0) //active already end
        {
            this._beginRemainTime = false;
            this.RemainTimeLabel.text = Localization.instance.Get("ACTIVITY_ALREADY_FINISHED");
        }
        else
        {
            this._overTimeSeconds = TimerManager.GetSecondFromDateTime(overTime);
            this._beginRemainTime = true;
        }
    }

    /// <summary>
    /// Only an unclaimed login reward sends the claim message. UnLocked stops the loading animation
    /// after 3 seconds.
    /// </summary>
    private void OnRewardButtonClick(int idx)
    {
        if (!NoticeDataManager.Instance.ContinuousLoginRecord.Claimed)
        {
            LoadManager.Instance.PlayLoadingAnim();
            StartCoroutine(UnLocked());
            Message.CgClaimContinuousLogin msg = (Message.CgClaimContinuousLogin)Message.MessageFactory.NewMessage(Message.MessageType.CG_CLAIM_CONTINUOUS_LOGIN);
            msg.PlayerId = MapDataCollection.PlayerId;
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
    }

    System.Collections.IEnumerator UnLocked()
    {
        yield return new WaitForSeconds(3);
        LoadManager.Instance.StopLoadingAnim();
    }

    /// <summary>
    /// Read ids are sent to the server before jumping to another view, then the stored _jumpType
    /// picks the target; idx is not used.
    /// </summary>
    private void OnJumpButtonClick(int idx)
    {
        SendReadStatusMessage();

        switch (this._jumpType)
        {
            case NoticeButtonJumpTypeDefine.None:
                break;
            case NoticeButtonJumpTypeDefine.ShopTreasure:
                {
                    ViewStoreBuilding view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    if (view != null)
                    {
                        view.SetStoreType(ViewStore.StoreType.Treasure);
                        view.ActiveAnim();
                    }

                }
                break;
            case NoticeButtonJumpTypeDefine.RankPlayer:
                {
                    ViewRank view = UIManager.Instance.GetViewByType(typeof(ViewRank)) as ViewRank;
                    // Rank types 0, 1 and 2 are passed for the player, clan and activity cases,
                    // each followed by OpenView.
                    view.SetCurrentType(0);
                    view.OpenView();
                }
                break;
            case NoticeButtonJumpTypeDefine.RankClan:
                {
                    ViewRank view = UIManager.Instance.GetViewByType(typeof(ViewRank)) as ViewRank;
                    view.SetCurrentType(1);
                    view.OpenView();
                }
                break;
            case NoticeButtonJumpTypeDefine.Task:
                {
                    ViewQuest view = UIManager.Instance.GetViewByType(typeof(ViewQuest)) as ViewQuest;
                    view.OpenView(ViewQuest.OpenType.TimeQuest);
                }
                break;
            case NoticeButtonJumpTypeDefine.Stage:
                // Without an army the stage menu is not entered; a red screen text is shown
                // instead.
                if (!Level.Instance.PlayerRole.HasArmy())
                {
                    //play effect
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("MESSAGE_TRAIN_UNIT_FIRST"), LeTextAnimatorManager.Red);
                }
                else
                {
                    UIManager.Instance.EnterView(typeof(ViewStageMenu));
                }
                break;
            case NoticeButtonJumpTypeDefine.Option:
                ViewInterface.GotoSetting();
                break;
            case NoticeButtonJumpTypeDefine.RankActivity:
                {
                    ViewRank view = UIManager.Instance.GetViewByType(typeof(ViewRank)) as ViewRank;
                    view.SetCurrentType(2);
                    view.OpenView();
                }
                break;
            case NoticeButtonJumpTypeDefine.OpenUrl:
                // _currentItemNumber is the shown activity's button number, so subtracting one
                // gives its record. The player id string is appended as an id query parameter.
                string url = NoticeDataManager.Instance.GetActivityRecordList()[this._currentItemNumber - 1].JumpUrl + "?id=" + UtilityEx.GetStringForPlayerId(MapDataCollection.PlayerId);
                // Four platform values open the address through Application.OpenURL; every other
                // platform goes through NativeBridges.
                if (PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.Oppo ||
                    PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaoHuFSK ||
                    PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.LaoHu ||
                    PlatformManager.CurrentPlatform == PlatformManager.PlatformTypeDefine.MM)
                    Application.OpenURL(url);
                else
                    NativeBridges.OpenWebSiteWithAddress(url);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Instantiates one button prefab under the grid and names it with idx, the name OnButtonClick
    /// parses to find it. Unit scale and a z of -2 are set after parenting.
    /// </summary>
    NoticeButtonItem GetComponentWithItem(int idx)
    {
        GameObject go = Instantiate(Resources.Load("ui/Notice/NoticeButtonItem")) as GameObject;
        go.name = idx.ToString(string.Empty);
        go.transform.parent = this.ButtonGridPanel.transform;
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        go.transform.localPosition = new Vector3(0, 0, -2);
        NoticeButtonItem item = go.GetComponent<NoticeButtonItem>();
        return item;
    }

    /// <summary>
    /// Destroy only takes effect later in the frame, so each child is detached first to drop
    /// childCount at once. The outer loop repeats because moving children during the foreach can
    /// skip some of them.
    /// </summary>
    void RemoveButtonItems()
    {
        while (this.ButtonGridPanel.transform.childCount > 0)
        {
            foreach (Transform item in this.ButtonGridPanel.transform)
            {
                item.parent = null;
                GameObject.Destroy(item.gameObject);
            }
        }
    }

    /// <summary>
    /// While a countdown is armed, shows the seconds left formatted by GetTimeLeftBySecond, and at
    /// zero or below stops and shows the finished text. For example, an end of 3600 with now at
    /// 3000 shows 600 seconds left.
    /// </summary>
    void Update()
    {
        if (_status && _beginRemainTime)
        {
            long remainSeconds = _overTimeSeconds - TimerManager.GetSecondFromTodayDateTime();
            if (remainSeconds > 0)
                RemainTimeLabel.text = TimerManager.GetTimeLeftBySecond(remainSeconds, 2);
            else
            {
                _beginRemainTime = false;
                RemainTimeLabel.text = Localization.instance.Get("ACTIVITY_ALREADY_FINISHED");
            }
        }
    }

    /// <summary>
    /// Sends the collected notification and activity read ids in two separate messages, each only
    /// when its list is non-null and non-empty; the lists are not cleared here.
    /// </summary>
    void SendReadStatusMessage()
    {
        if (NoticeDataManager.Instance.NotificationReadedRecordIds != null && NoticeDataManager.Instance.NotificationReadedRecordIds.Count > 0)
        {
            Message.CgMarkNoticeRead msg = Message.MessageFactory.NewMessage(Message.MessageType.CG_MARK_NOTICE_READ) as Message.CgMarkNoticeRead;
            msg.ReadArray = NoticeDataManager.Instance.NotificationReadedRecordIds.ToArray();
            msg.PlayerId = MapDataCollection.PlayerId;
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }

        if (NoticeDataManager.Instance.ActivityReadedRecordIds != null && NoticeDataManager.Instance.ActivityReadedRecordIds.Count > 0)
        {
            Message.CgMarkActivityNoticeRead msg = Message.MessageFactory.NewMessage(Message.MessageType.CG_MARK_ACTIVITY_NOTICE_READ) as Message.CgMarkActivityNoticeRead;
            msg.ReadArray = NoticeDataManager.Instance.ActivityReadedRecordIds.ToArray();
            msg.PlayerId = MapDataCollection.PlayerId;
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
    }
}
