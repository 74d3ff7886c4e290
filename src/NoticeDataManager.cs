/*
 * Keeps the client's copies of server-sent notices, activities, activity bonuses, continuous-login
 * state and ad texts, and turns them into the notice button's "new" marker and UI messages. OnMsg
 * receives network messages only after RegisterListener has been called. Each full-list message
 * rebuilds one list, and each update message removes and re-adds entries by key before re-sorting.
 * After every list change except ads, RefreshNoticeButton recomputes NoticeReadStatus and
 * broadcasts to the GUI. Separately, GetDownloadUrlByPlatform stores a platform and a callback in
 * fields, then starts a coroutine that fetches a JSON list of URLs and reports through that
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Message;
using UnityEngine;

/// <summary>
/// Manages the notice data offered by the server.
/// </summary>
public class NoticeDataManager : MonoBehaviour
{
    /// <summary>
    /// GetUrl passes this to the download-URL callback, still flagged as success, when the fetched
    /// URL file cannot be parsed.
    /// </summary>
    public const string DefaultDownloadUrl = "http://www.download.example";

    public delegate void DelegateWWWCallback(bool isSuccess);

    /// <summary>
    /// GetFileNameByNoticeType builds file names from these member names, lowercased with ".txt"
    /// appended.
    /// </summary>
    public enum NoticeDataTypeDefine
    {
        ClanAD,
        PlayerAD,
        StageAD,
        Treasure,
    }

    /// <summary>
    /// The integer values match the AdType stored in NoticeADRecord, and GetADRecordByType casts
    /// them to int to search the ad list.
    /// </summary>
    public enum NoticeAdTypeDefine
    {
        RankPlayer = 1,
        RankClan = 2,
        RankActivity = 3,
        Stage = 4,
        Store = 5,
        Treasure1 = 6,
        Treasure2 = 7,
        Treasure3 = 8,
        Treasure4 = 9,
        Treasure5 = 10,
        Treasure6 = 11,
    }

    /// <summary>
    /// Holds the single live component, set through SetInstance from OnEnable.
    /// </summary>
    private static NoticeDataManager instance;
    /// <summary>
    /// These record lists stay null until their first server message arrives. The getters then
    /// return a fresh empty list, and RefreshNoticeButton treats null as nothing unread.
    /// </summary>
    private List<NoticeActivityRecord> _activityRecords;
    private List<NoticeNotificationRecord> _notificationRecords;
    private List<ActivityBonusRecord> _activityBonusRecords;
    /// <summary>
    /// Each continuous-login message replaces this whole record. While it is null,
    /// RefreshNoticeButton counts the login bonus as claimed.
    /// </summary>
    public ContinuousLoginRecord ContinuousLoginRecord;
    /// <summary>
    /// Category of the last new-notice broadcast: 1 for activities, 2 for notifications, 3 for
    /// activity bonuses.
    /// </summary>
    public int NoticeMessageType;
    /// <summary>
    /// Ad texts are keyed by AdType rather than Id, so an update replaces any entry with the same
    /// AdType.
    /// </summary>
    private List<NoticeADRecord> _aDRecords;
    /// <summary>
    /// RefreshNoticeButton recomputes this; a true flag means that category has nothing new.
    /// </summary>
    public NoticeReadStatus NoticeReadStatus = new NoticeReadStatus();
    public List<int> NotificationReadedRecordIds = new List<int>();
    public List<int> ActivityReadedRecordIds = new List<int>();

    /// <summary>
    /// GetDownloadUrlByPlatform stores the platform and callback, and the GetUrl coroutine reads
    /// them when it finishes. A second call before the first coroutine ends overwrites both, so
    /// both coroutines use the newest platform and callback.
    /// </summary>
    private PlatformManager.PlatformTypeDefine _platformType;
    private PlayerNetStateManager.DelegateQueryNewVersionURL _queryNewVersionURLCallback;
    private NoticeDataTypeDefine _noticeDataType;
    private DelegateWWWCallback _wwwCallback;

    /// <summary>
    /// Looks up a scene object named "__NoticeDataManager" and reuses its component, or creates
    /// that object with a new component. AddComponent runs OnEnable, which registers the new
    /// component through SetInstance before this getter assigns it.
    /// </summary>
    public static NoticeDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject gameObject = GameObject.Find("__NoticeDataManager");
                if (gameObject == null)
                {
                    gameObject = new GameObject("__NoticeDataManager");
                    instance = gameObject.AddComponent<NoticeDataManager>();
                }
                else
                {
                    instance = gameObject.GetComponent<NoticeDataManager>();
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Accepts inst when no instance is set or inst is already the registered one. Any different
    /// second component gets false.
    /// </summary>
    private static bool SetInstance(NoticeDataManager inst)
    {
        if (instance != null && instance != inst)
        {
            return false;
        }
        instance = inst;
        return true;
    }

    /// <summary>
    /// A rejected duplicate destroys its whole GameObject at once. The accepted instance is kept
    /// across scene loads.
    /// </summary>
    private void OnEnable()
    {
        if (SetInstance(this) == false)
        {
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Stops a still-running GetUrl coroutine, so its callback is not invoked after destruction.
    /// </summary>
    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Returns the stored list itself, so changes a caller makes alter the stored data. Before any
    /// data arrives it returns a new empty list that is not stored. The next two getters work the
    /// same way.
    /// </summary>
    public List<NoticeActivityRecord> GetActivityRecordList()
    {
        if (_activityRecords != null)
        {
            return _activityRecords;
        }
        return new List<NoticeActivityRecord>();
    }

    public List<NoticeNotificationRecord> GetNotificationRecordList()
    {
        if (_notificationRecords != null)
        {
            return _notificationRecords;
        }
        return new List<NoticeNotificationRecord>();
    }

    public List<ActivityBonusRecord> GetActivityBonusRecordList()
    {
        if (_activityBonusRecords != null)
        {
            return _activityBonusRecords;
        }
        return new List<ActivityBonusRecord>();
    }

    /// <summary>
    /// Without this call OnMsg is not subscribed and no list is ever filled. UnRegisterListener
    /// removes the same handler.
    /// </summary>
    public void RegisterListener()
    {
        MsgCenter.NetworkCenter.AddListener(OnMsg, MsgInternalDefine.Network);
    }

    public void UnRegisterListener()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnMsg, MsgInternalDefine.Network);
    }

    /// <summary>
    /// Dispatches on the net message's Type code, and each branch casts the body to the message
    /// class it expects. A message body that is not an AbstractNetMessage is ignored.
    /// </summary>
    private void OnMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        AbstractNetMessage netMessage = msg.msgBody as AbstractNetMessage;
        if (netMessage == null)
        {
            return;
        }

        if (netMessage.Type == 701)
        {
            // The full notification list clears the existing list instead of replacing it, so
            // references handed out by GetNotificationRecordList see the new content.
            var notifyMsg = netMessage as GcAllNoticeList;
            var notifyArray = notifyMsg.NoticeArray;

            if (_notificationRecords == null)
            {
                _notificationRecords = new List<NoticeNotificationRecord>();
            }
            else
            {
                _notificationRecords.Clear();
            }

            foreach (var item in notifyArray)
            {
                var n = new NoticeNotificationRecord(item.Id, item.OrderWeight, item.ShortTitle, item.LongTitle, item.Content, item.Read);
                _notificationRecords.Add(n);
            }
            // Sorts by ascending OrderWeight. List.Sort is not stable, so records with equal
            // weight may end up in any order.
            _notificationRecords.Sort((left, right) => (left.OrderWeight.CompareTo(right.OrderWeight)));
            RefreshNoticeButton();
            // The UI hears about new notices only when the rebuilt list is not empty.
            if (_notificationRecords.Count > 0)
            {
                SendUIMessageByNewNoticeArraved(2);
            }
        }
        else if (netMessage.Type == 702)
        {
            var notifyMsg = netMessage as GcNoticeUpdatedList;
            var notifyArray = notifyMsg.AddedOrUpdatedArray;
            var removeNotifyArray = notifyMsg.RemovedArray;
            if (_notificationRecords == null)
            {
                _notificationRecords = new List<NoticeNotificationRecord>();
            }
            // Each added-or-updated record is first removed by Id and re-added below, so an update
            // replaces the old record instead of duplicating it. Example: the list holds Ids 1 and
            // 2, and an update adds 2 and removes 1. After both removal passes the list is empty,
            // and then the new record 2 is appended.
            foreach (var item in notifyArray)
            {
                var noticeMacro = item;
                _notificationRecords.RemoveAll(record => record.Id == noticeMacro.Id);
            }
            foreach (var removenotification in removeNotifyArray)
            {
                _notificationRecords.RemoveAll(record => record.Id == removenotification);
            }

            foreach (var item in notifyArray)
            {
                var n = new NoticeNotificationRecord(item.Id, item.OrderWeight, item.ShortTitle, item.LongTitle, item.Content, item.Read);
                _notificationRecords.Add(n);
            }

            _notificationRecords.Sort((left, right) => (left.OrderWeight.CompareTo(right.OrderWeight)));
            RefreshNoticeButton();
            // This tests the incoming added-or-updated count, so a message that only removes
            // records sends no new-notice message.
            if (notifyArray.Length > 0)
            {
                SendUIMessageByNewNoticeArraved(2);
            }
        }
        else if (netMessage.Type == 801)
        {
            // Rebuilds the activity records the same way as the full notification list, and
            // signals them to the UI as category 1.
            var notifyMsg = netMessage as GcAllActivityNoticeList;
            var notifyArray = notifyMsg.NoticeArray;
            if (_activityRecords == null)
            {
                _activityRecords = new List<NoticeActivityRecord>();
            }
            else
            {
                _activityRecords.Clear();
            }
            foreach (var item in notifyArray)
            {
                var activityRecord = new NoticeActivityRecord(item.Id, item.OrderWeight, item.ActivityStartTime,
                    item.ActivityOverTime, item.Status, item.ShortTitle, item.LongTitle, item.JumpButtonType, item.Hot,
                    item.Content, item.Read, item.JumpButtonUrl);
                _activityRecords.Add(activityRecord);
            }
            _activityRecords.Sort((left, right) => (left.OrderWeight.CompareTo(right.OrderWeight)));
            RefreshNoticeButton();
            if (_activityRecords.Count > 0)
            {
                SendUIMessageByNewNoticeArraved(1);
            }
        }
        else if (netMessage.Type == 802)
        {
            var notifyMsg = netMessage as GcActivityNoticeUpdatedList;
            var notifyArray = notifyMsg.AddedOrUpdatedArray;
            var removeNotifyArray = notifyMsg.RemovedArray;
            if (_activityRecords == null)
            {
                _activityRecords = new List<NoticeActivityRecord>();
            }
            // Uses the same remove-by-Id, then re-add pattern as the notification update.
            foreach (var item in notifyArray)
            {
                var noticeMacro = item;
                _activityRecords.RemoveAll(record => record.Id == noticeMacro.Id);
            }
            foreach (var removenotification in removeNotifyArray)
            {
                _activityRecords.RemoveAll(record => record.Id == removenotification);
            }

            foreach (var item in notifyArray)
            {
                var activityRecord = new NoticeActivityRecord(item.Id, item.OrderWeight, item.ActivityStartTime,
                    item.ActivityOverTime, item.Status, item.ShortTitle, item.LongTitle, item.JumpButtonType, item.Hot,
                    item.Content, item.Read, item.JumpButtonUrl
                    );
                _activityRecords.Add(activityRecord);
            }
            _activityRecords.Sort((left, right) => (left.OrderWeight.CompareTo(right.OrderWeight)));
            RefreshNoticeButton();
            if (notifyArray.Length > 0)
            {
                SendUIMessageByNewNoticeArraved(1);
            }
        }
        else if (netMessage.Type == 851)
        {
            // Replaces the whole record each time, including the claimed state and the popup flag.
            GcContinuousLogin gcContinuousLogin = netMessage as GcContinuousLogin;
            ContinuousLoginRecord = new ContinuousLoginRecord(gcContinuousLogin.BonusMap, gcContinuousLogin.CurrentDay, gcContinuousLogin.Claimed, gcContinuousLogin.NeedPopup);
            RefreshNoticeButton();
        }
        else if (netMessage.Type == 853)
        {
            GcClaimContinuousLoginResult gcClaimContinuousLoginResult = netMessage as GcClaimContinuousLoginResult;
            // Marks the login bonus as claimed without reading the result message's fields, then
            // ends the loading animation.
            ContinuousLoginRecord.Claimed = true;
            RefreshNoticeButton();
            LoadManager.Instance.StopLoadingAnim();
        }
        else if (netMessage.Type == 854)
        {
            // Bonus lists are sorted by Id, not by order weight, and are signalled as category 3.
            var notifyMsg = netMessage as GcAllActivityBonusList;
            var notifyArray = notifyMsg.BonusArray;
            if (_activityBonusRecords == null)
            {
                _activityBonusRecords = new List<ActivityBonusRecord>();
            }
            else
            {
                _activityBonusRecords.Clear();
            }
            foreach (var item in notifyArray)
            {
                var activityRecord = new ActivityBonusRecord(item.Id, item.Title, item.Description, item.Bonus, item.OverTime);
                _activityBonusRecords.Add(activityRecord);
            }
            _activityBonusRecords.Sort((left, right) => (left.Id.CompareTo(right.Id)));
            RefreshNoticeButton();
            if (_activityBonusRecords.Count > 0)
            {
                SendUIMessageByNewNoticeArraved(3);
            }
        }
        else if (netMessage.Type == 855)
        {
            var notifyMsg = netMessage as GcActivityBonusUpdatedList;
            var notifyArray = notifyMsg.AddedOrUpdatedArray;
            var removeNotifyArray = notifyMsg.RemovedArray;
            if (_activityBonusRecords == null)
            {
                _activityBonusRecords = new List<ActivityBonusRecord>();
            }
            // Applies the same replace-by-Id pattern to bonus records.
            foreach (var item in notifyArray)
            {
                var noticeMacro = item;
                _activityBonusRecords.RemoveAll(record => record.Id == noticeMacro.Id);
            }
            foreach (var removenotification in removeNotifyArray)
            {
                _activityBonusRecords.RemoveAll(record => record.Id == removenotification);
            }

            foreach (var item in notifyArray)
            {
                var activityRecord = new ActivityBonusRecord(item.Id, item.Title, item.Description, item.Bonus, item.OverTime);
                _activityBonusRecords.Add(activityRecord);
            }
            _activityBonusRecords.Sort((left, right) => (left.Id.CompareTo(right.Id)));
            RefreshNoticeButton();
            if (notifyArray.Length > 0)
            {
                SendUIMessageByNewNoticeArraved(3);
            }
        }
        else if (netMessage.Type == 857)
        {
            // Only ends the loading animation; the claim result is not applied to the bonus list
            // here.
            GcClaimActivityBonusResult gcClaimActivityBonusResult = netMessage as GcClaimActivityBonusResult;
            LoadManager.Instance.StopLoadingAnim();
        }
        else if (netMessage.Type == 901)
        {
            // Rebuilds the ad list, but unlike the other lists no RefreshNoticeButton call or UI
            // message follows.
            GcAllAdList gcAllAdList = netMessage as GcAllAdList;
            AdMacro[] adArray = gcAllAdList.AdArray;
            if (_aDRecords == null)
            {
                _aDRecords = new List<NoticeADRecord>();
            }
            else
            {
                _aDRecords.Clear();
            }

            foreach (AdMacro ad in adArray)
            {
                NoticeADRecord noticeA = new NoticeADRecord(ad.AdType, ad.Title, ad.Content);
                _aDRecords.Add(noticeA);
            }
        }
        else if (netMessage.Type == 902)
        {
            GcAdUpdatedList gcAllAdList = netMessage as GcAdUpdatedList;
            AdMacro[] adArray = gcAllAdList.AddedOrUpdatedArray;
            int[] removeNotifyArray = gcAllAdList.RemovedArray;
            if (_aDRecords == null)
            {
                _aDRecords = new List<NoticeADRecord>();
            }

            // An incoming ad replaces any stored ad with the same AdType. RemovedArray holds
            // AdType values, not Ids.
            foreach (var item in adArray)
            {
                var noticeMacro = item;
                _aDRecords.RemoveAll(record => record.AdType == noticeMacro.AdType);
            }

            foreach (var removenotification in removeNotifyArray)
            {
                _aDRecords.RemoveAll(record => record.AdType == removenotification);
            }

            foreach (AdMacro ad in adArray)
            {
                NoticeADRecord noticeA = new NoticeADRecord(ad.AdType, ad.Title, ad.Content);
                _aDRecords.Add(noticeA);
            }
        }
    }

    /// <summary>
    /// Activities count as read only when the login bonus is claimed or absent and no activity has
    /// Read false. Notifications count as read when none is unread. Rewards count as read only when
    /// there are no bonus records, so any bonus record keeps the marker on. Example: login claimed,
    /// everything read, one bonus record gives RewardReadStatus false, so NoticeButtonReadStatus is
    /// false and the marker is shown.
    /// </summary>
    public void RefreshNoticeButton(bool isSendMessage = true)
    {
        NoticeReadStatus.ActivityReadStatus = (ContinuousLoginRecord == null || ContinuousLoginRecord.Claimed)
            && (_activityRecords == null || _activityRecords.Find(record => record.Read == false) == null);
        NoticeReadStatus.NotificationReadStatus = _notificationRecords == null
            || _notificationRecords.Find(record => record.Read == false) == null;
        NoticeReadStatus.RewardReadStatus = _activityBonusRecords == null
            || _activityBonusRecords.Count == 0;
        SetNoticeButtonNewVisible(NoticeReadStatus.NoticeButtonReadStatus == false);
        // Updates an open notice view directly. Passing isSendMessage as false suppresses only the
        // onNoticeMessageChanged broadcast.
        var noticePanel = UIManager.Instance.GetViewByType(typeof(ViewNotice)) as ViewNotice;
        if (noticePanel != null && noticePanel.IsActive())
        {
            noticePanel.RefreshButtonReadStatus();
        }
        if (isSendMessage)
        {
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onNoticeMessageChanged));
        }
    }

    /// <summary>
    /// Does nothing if the notice event button or its NoticeNewButton component is missing.
    /// </summary>
    public void SetNoticeButtonNewVisible(bool flag)
    {
        var eventButtonInstance = EventButtonManage.Instance.GetEventButton(AutoGenerate.Type.TipButtonType.BtnNotice);
        if (eventButtonInstance != null)
        {
            var obj = eventButtonInstance.gameObject;
            var newObj = obj.GetComponent<NoticeNewButton>();
            if (newObj != null)
            {
                newObj.SetNewVisible(flag);
            }
        }
    }

    /// <summary>
    /// Stores the category before sending, so listeners can read NoticeMessageType while handling
    /// onHasNewNotice.
    /// </summary>
    private void SendUIMessageByNewNoticeArraved(int type)
    {
        NoticeMessageType = type;
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onHasNewNotice));
    }

    /// <summary>
    /// A server-sent ad takes priority. If RankPlayer, RankClan or RankActivity is missing, a
    /// record is built from localized default strings; any other missing type returns null. The
    /// fallback is never added to the list, so each call builds a new one.
    /// </summary>
    public NoticeADRecord GetADRecordByType(NoticeAdTypeDefine type)
    {
        if (_aDRecords == null)
        {
            _aDRecords = new List<NoticeADRecord>();
        }

        NoticeADRecord noticeA = _aDRecords.Find(record => record.AdType == (int)type);
        if (noticeA == null)
        {
            switch (type)
            {
                case NoticeAdTypeDefine.RankPlayer:
                    noticeA = new NoticeADRecord((int)type, LeLocalization.Dynamic.Get("AD_RANK_PLAYER_TITLE"), LeLocalization.Dynamic.Get("AD_RANK_PLAYER_CONTENT"));
                    break;
                case NoticeAdTypeDefine.RankClan:
                    noticeA = new NoticeADRecord((int)type, LeLocalization.Dynamic.Get("AD_RANK_CLAN_TITLE"), LeLocalization.Dynamic.Get("AD_RANK_CLAN_CONTENT"));
                    break;
                case NoticeAdTypeDefine.RankActivity:
                    noticeA = new NoticeADRecord((int)type, LeLocalization.Dynamic.Get("AD_RANK_ACTIVITY_TITLE"), LeLocalization.Dynamic.Get("AD_RANK_ACTIVITY_CONTENT"));
                    break;
                default:
                    break;
            }
        }
        return noticeA;
    }

    /**
     * \brief According to the specified platformType to get the download url
     *
     * \param ctype
     * \param ccallback callback contains two parameters,@see DelegateQueryNewVersionURL
     *      first identifies whether the request is being successful
     *      second indicates download url
     */
    public void GetDownloadUrlByPlatform(PlatformManager.PlatformTypeDefine ctype, PlayerNetStateManager.DelegateQueryNewVersionURL ccallback)
    {
        _platformType = ctype;
        _queryNewVersionURLCallback = ccallback;
        StartCoroutine(GetUrl());
    }

    /// <summary>
    /// Example: StageAD becomes "stagead.txt".
    /// </summary>
    private string GetFileNameByNoticeType(NoticeDataTypeDefine type)
    {
        return type.ToString().ToLower() + ".txt";
    }

    private IEnumerator GetUrl()
    {
        // Uses ConfigManager.GameServer as the host when it is set, otherwise ServerIp with port
        // 80, and requests /res/downloadurl.txt over HTTP.
        string urlRes = "http://" + (string.IsNullOrEmpty(ConfigManager.GameServer) ? ConfigManager.Instance.ServerIp + ":80" : ConfigManager.GameServer) + "/res/downloadurl.txt";
        Debug.Log("GetUrl from:" + urlRes);
        WWW www = new WWW(urlRes);
        // Suspends the coroutine until the request completes.
        yield return www;
        string url = null;
        if (String.IsNullOrEmpty(www.error))
        {
            try
            {
                string adStr = Encoding.UTF8.GetString(www.bytes);
                var adJson = Json.Deserialize(adStr) as Dictionary<string, object>;
                // Expects a JSON object whose "urls" array holds objects keyed by platform name.
                // The last object with a non-null entry for the platform wins. If no object has
                // one, the callback still gets true with a null URL.
                var ad = adJson["urls"] as List<object>;
                foreach (Dictionary<string, object> noticeA in ad)
                {
                    if (noticeA.ContainsKey(_platformType.ToString()) && noticeA[_platformType.ToString()] != null)
                    {
                        url = noticeA[_platformType.ToString()] as string;
                    }
                }
                Debug.Log("GetUrl:" + adStr);

                if (_queryNewVersionURLCallback != null) _queryNewVersionURLCallback.Invoke(true, url);
            }
            catch (Exception)
            {
                // Any parse or shape error reports success with DefaultDownloadUrl. Examples are a
                // null parse result, a missing "urls" key, or an element that is not an object.
                if (_queryNewVersionURLCallback != null) _queryNewVersionURLCallback.Invoke(true, DefaultDownloadUrl);
            }
        }
        else
        {
            // A request error is the only path that reports false.
            if (_queryNewVersionURLCallback != null) _queryNewVersionURLCallback.Invoke(false, null);
        }
    }

    /// <summary>
    /// Drops the stored callbacks, so a running GetUrl coroutine invokes nothing when it finishes.
    /// The notice data itself is kept.
    /// </summary>
    public void Clear()
    {
        _queryNewVersionURLCallback = null;
        _wwwCallback = null;
    }
}

/// <summary>
/// Activity notice as held on the client. The constructor converts wire values: second-based
/// timestamps to DateTime, a status byte to a flag, and content bytes to text.
/// </summary>
public class NoticeActivityRecord
{
    public NoticeActivityRecord()
    {

    }

    public NoticeActivityRecord(int id, int orderWeight, int activityStartTime, int activityOverTime, byte status,
        string shortTitle, string longTitle, int jumpButtonType, bool hot, byte[] content, bool read, string jumpUrl)
    {
        Id = id;
        OrderWeight = orderWeight;
        ActivityStartTime = GetTimeBySecondFromJava(activityStartTime);
        ActivityOverTime = GetTimeBySecondFromJava(activityOverTime);
        // Only the lowest bit counts: 3 gives true, 2 gives false.
        Status = (status & 0x1) == 1;
        ShortTitle = shortTitle;
        LongTitle = longTitle;
        JumpButtonType = jumpButtonType;
        Hot = hot;
        // Content bytes pass through FillZipTool.UnZipBytes and are then decoded as UTF-8.
        Content = Encoding.UTF8.GetString(FillZipTool.UnZipBytes(content, string.Empty));
        Read = read;
        JumpUrl = jumpUrl;
    }

    public int Id { get; set; }
    public int OrderWeight { get; set; }
    public DateTime ActivityStartTime { get; set; }
    public DateTime ActivityOverTime { get; set; }
    public bool Status { get; set; }
    public string ShortTitle { get; set; }
    public string LongTitle { get; set; }
    public int JumpButtonType { get; set; }
    public bool Hot { get; set; }
    public string Content { get; set; }
    public bool Read { get; set; }
    public string JumpUrl { get; set; }

    /// <summary>
    /// Treats second as seconds since 1970-01-01. Multiplying by 1000L gives milliseconds in a
    /// long, so large values do not overflow int, and multiplying by 10000 gives 100-ns ticks added
    /// to the 1970 ticks. Example: 86400 gives 1970-01-02 00:00. No time zone is applied, and
    /// negative input gives dates before 1970.
    /// </summary>
    public DateTime GetTimeBySecondFromJava(int second)
    {
        long jlong = second * 1000L;
        DateTime clientNowDateTime = new DateTime(1970, 1, 1);
        long t1 = clientNowDateTime.Ticks;
        long t2 = t1 + jlong * 10000;
        DateTime clientTime = new DateTime(t2);
        return clientTime;
    }

    /// <summary>
    /// 格式化输出
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // The output leaves out JumpUrl.
        return "id:" + Id + " ,OrderWeight:" + OrderWeight + " ,ActivityStartTime:" + ActivityStartTime + " ,ActivityOverTime:" + ActivityOverTime + " ,Status:" + Status + " ,ShortTitle:" + ShortTitle + " ,LongTitle:" + LongTitle + " ,JumpButtonType:" + JumpButtonType + " ,Hot:" + Hot + " ,Content:" + Content + " ,Read:" + Read;
    }
}

/// <summary>
/// Plain notification as held on the client. Content is decoded the same way as activity content.
/// </summary>
public class NoticeNotificationRecord
{
    public NoticeNotificationRecord()
    {

    }

    /// <summary>
    /// 格式化输出
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        return "id:" + Id + " ,OrderWeight:" + OrderWeight + " ,ShortTitle:" + ShortTitle + " ,LongTitle:" + LongTitle + " ,Content:" + Content + " ,Read:" + Read;
    }

    public NoticeNotificationRecord(int id, int orderWeight, string shortTitle, string longTitle, byte[] content, bool read)
    {
        Id = id;
        OrderWeight = orderWeight;
        ShortTitle = shortTitle;
        LongTitle = longTitle;
        Content = Encoding.UTF8.GetString(FillZipTool.UnZipBytes(content, string.Empty));
        Read = read;
    }

    public int Id { get; set; }
    public int OrderWeight { get; set; }
    public string ShortTitle { get; set; }
    public string LongTitle { get; set; }
    public string Content { get; set; }
    public bool Read { get; set; }
}

/// <summary>
/// Continuous-login state. A claim result sets Claimed to true locally, and Claimed feeds the
/// activity read flag.
/// </summary>
public class ContinuousLoginRecord
{
    public ContinuousLoginRecord()
    {

    }

    public ContinuousLoginRecord(Dictionary<int, GcContinuousLogin.BonusLocal> bonusMap, int currentDay, bool claimed, bool needPopup)
    {
        BonusMap = bonusMap;
        CurrentDay = currentDay;
        Claimed = claimed;
        NeedPopup = needPopup;
    }

    public Dictionary<int, GcContinuousLogin.BonusLocal> BonusMap { get; set; }
    public int CurrentDay { get; set; }
    public bool Claimed { get; set; }
    public bool NeedPopup { get; set; }
}


/// <summary>
/// Activity bonus entry. OverTime is converted from seconds since 1970 the same way as activity
/// times.
/// </summary>
public class ActivityBonusRecord
{
    public ActivityBonusRecord()
    {

    }

    public ActivityBonusRecord(int id, string title, string description, ActivityBonusMacro.BonusLocal bonus, int overTime)
    {
        Id = id;
        Title = title;
        Description = description;
        Bonus = bonus;
        OverTime = GetTimeBySecondFromJava(overTime);
    }

    public int Id { get; set; }
    public string Title { get; set; }
    public string Description { get; set; }
    public ActivityBonusMacro.BonusLocal Bonus { get; set; }
    public DateTime OverTime { get; set; }

    public DateTime GetTimeBySecondFromJava(int second)
    {
        long jlong = second * 1000L;
        DateTime clientNowDateTime = new DateTime(1970, 1, 1);
        long t1 = clientNowDateTime.Ticks;
        long t2 = t1 + jlong * 10000;
        DateTime clientTime = new DateTime(t2);
        return clientTime;
    }
}

/// <summary>
/// A true flag means no new content in that category. All flags start true, so no marker shows
/// before data arrives.
/// </summary>
public class NoticeReadStatus
{
    public bool ActivityReadStatus = true;
    public bool NotificationReadStatus = true;
    public bool RewardReadStatus = true;

    /// <summary>
    /// True only when all three categories are read. RefreshNoticeButton shows the marker when this
    /// is false.
    /// </summary>
    public bool NoticeButtonReadStatus
    {
        get
        {
            return ActivityReadStatus && NotificationReadStatus && RewardReadStatus;
        }
    }
}

/// <summary>
/// Ad text keyed by AdType, whose values match NoticeAdTypeDefine.
/// </summary>
public class NoticeADRecord
{
    public NoticeADRecord()
    {

    }

    public NoticeADRecord(int adType, string title, string content)
    {
        AdType = adType;
        Title = title;
        Content = content;
    }

    public int AdType { get; set; }
    public string Title { get; set; }
    public string Content { get; set; }
}
