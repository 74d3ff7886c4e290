/*
 * Holds the local player's alliance state on the client: the current alliance record, membership
 * and leader flags, the member list, cached donation requests and the troops donated to the
 * player. Network and UI messages arrive through handlers that RegisterListener attaches and
 * UnRegisterListener removes. A role update with alliance id zero while in an alliance resets this
 * state, and UI operation results show screen text, log analytics events, restart the help
 * cooldown or re-request the member list. Server donation updates merge into DonateInfoList by
 * target player id, while mailed troops accumulate in soldierInfoList, whose summed housing space
 * becomes CurrentDonateCount and limits further help requests.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;

public class ClanManager
{
    /// <summary>
    /// Gates only the optional logs in Reset, RefreshMailDonateInfo and RefreshDonateInfo; the
    /// other log calls in this class ignore it.
    /// </summary>
    private bool _enableLog = false;
    //是否正在请求加入联盟
    public bool IsRequistingJoinInNow = false;

    /// <summary>
    /// Current alliance record, null when none is held; the accessors below turn null into
    /// defaults. Replaced by UpdateClanInfo and cleared by Reset.
    /// </summary>
    public Message.ClanInfoMacro clanInfoData;

    public const int MAX_DESCRIPTION_CHAR = 50;
    public const int MAX_CHAT_MESSAGE_CHAR = 50;
    /// <summary>
    /// Cooldown passed to TimeToRequestHelp.SetTimer after a successful help request, in the same
    /// unit as the server's RemainTime.
    /// </summary>
    public const int TIME_REQUEST_HELP_CD = 1200;
    public const int MaxPlayerCount = 50;

    //加入条件
    public enum JoinInCondation
    {
        /// <summary>
        /// Values match the raw JoinCondation number on an alliance record; 0, which the
        /// JoinCondation accessor returns with no record, matches no member.
        /// </summary>
        free = 1,   //自由加入
        fame = 2,   //功勋度达到
        invite = 3, //仅邀请加入
        closed=4,   //关闭
    }

    //盟主ID
    private long _managerId = -1;
    //捐赠信息
    public readonly List<DonateMacro> DonateInfoList = new List<DonateMacro>();
    //捐赠及请求援助CD
    public readonly TimerManager.Timer TimeToRequestHelp = new TimerManager.Timer(0);
    //捐兵兵力计算
    public readonly List<DropedTroopInfo> soldierInfoList = new List<DropedTroopInfo>();

    /// <summary>
    /// Rebuilt from the server list by RefreshMembers, which also updates the leader fields for
    /// each entry.
    /// </summary>
    public List<PlayerInfoMacro> Members = new List<PlayerInfoMacro>();

    /// <summary>
    /// True only when the member flagged as leader is the local player; set in
    /// UpdateClanMemberInfo, cleared by Reset.
    /// </summary>
    private bool isManager = false;
    /// <summary>
    /// Changes only through UpdateClanInfo and Reset.
    /// </summary>
    private bool hasClan = false;

    public static string GetClanIconNameByType(int icon)
    {
        // For example, icon 3 gives the sprite name ClanIcon_3.
        return "ClanIcon_" + icon;
    }

    public static string GetJoinTypeString(int condition)
    {
        // Casts the raw value and picks a localized label; any value outside 1 to 4 falls through
        // and returns an empty string.
        ClanManager.JoinInCondation cond = (ClanManager.JoinInCondation)condition;
        string text = string.Empty;
        switch (cond)
        {
            case ClanManager.JoinInCondation.free:
                text = Localization.instance.Get("ALLIANCE_FREE");
                break;
            case ClanManager.JoinInCondation.fame:
                text = Localization.instance.Get("ALLIANCE_FREE");
                break;
            case ClanManager.JoinInCondation.invite:                
                text = Localization.instance.Get("ALLIANCE_INVITE");
                break;
            case ClanManager.JoinInCondation.closed:
                text = Localization.instance.Get("ALLIANCE_CLOSE");
                break;
        }
        return text;
    }

    public bool CanJoinAlliance(ClanInfoMacro clan)
    {
        // Rejects when already in an alliance or without a built alliance center, then rejects
        // invite-only and closed alliances, and fame-gated ones where the player's fame is below
        // FameToJoin. Example: FameToJoin 500 with fame 499 fails, 500 passes. Free and any
        // unlisted value pass.
        if (HasClan())
        {
            return false;
        }
        if (!HasClanBuilding())
        {
            return false;
        }
        JoinInCondation cond = (JoinInCondation)clan.JoinCondation;
        if (cond == JoinInCondation.invite ||
            cond == JoinInCondation.closed ||
            (cond == JoinInCondation.fame && Level.Instance.PlayerRole.PlayerFame < clan.FameToJoin))
        {
            return false;
        }
        return true;
    }

    public bool HasClanBuilding()
    {
        // A missing center and one at level 0 both count as having no building.
        return Level.Instance.PlayerRole.AllianceCenter != null &&
                Level.Instance.PlayerRole.AllianceCenter.BuildingLevel > 0;
    }

    public bool CanSeeInvite()
    {
        return !HasClan() && HasClanBuilding();
    }

    public bool CanRequistJoinInClan()
    {
        // Reads the hasClan field directly and stays false while IsRequistingJoinInNow is set.
        return !IsRequistingJoinInNow && !hasClan;
    }

    public bool IsPlayerBeManager()
    {
        return this.isManager;
    }

    public bool HasClan()
    {
        return hasClan;
    }

    #region Accessor
    /// <summary>
    /// Each accessor in this region reads clanInfoData and returns a default (-1, 0 or an empty
    /// string) when it is null.
    /// </summary>
    public long ClanId
    {
        get { return this.clanInfoData == null ? -1 : this.clanInfoData.ClanId; }
    }

    public string ClanName
    {
        get { return this.clanInfoData == null ? string.Empty : this.clanInfoData.ClanName; }
    }

    public byte ClanIconType
    {
        get { return this.clanInfoData == null ? (byte)0 : this.clanInfoData.ClanIconType; }
    }

    public string ClanIconSpriteName
    {
        get { return GetClanIconNameByType(this.ClanIconType); }
    }

    public long ManagerId
    {
        // Set only by UpdateClanMemberInfo; -1 after Reset or before any leader entry arrives.
        get { return this._managerId; }
    }

    public JoinInCondation JoinCondation
    {
        get { return (JoinInCondation)(this.clanInfoData == null ? 0 : this.clanInfoData.JoinCondation); }
    }

    public int FameToJoin
    {
        get { return this.clanInfoData == null ? -1 : this.clanInfoData.FameToJoin; }
    }

    public int TotalFame
    {
        get { return this.clanInfoData == null ? 0 : this.clanInfoData.TotalFame; }
    }

    public string Description
    {
        get { return this.clanInfoData == null ? string.Empty : this.clanInfoData.Description; }
    }

    public bool HasRecievedLoginMs { get; set; }

    #endregion
    #region Operations
    public void Reset()
    {
        if (_enableLog)
        {
            Debug.LogWarning("Reset clan!");
        }

        // Clears alliance identity and donation requests, but Members, soldierInfoList,
        // CurrentDonateCount and the help cooldown timer are kept, and no status-changed message
        // is sent.
        IsRequistingJoinInNow = false;
        this.isManager = false;
        this.hasClan = false;
        this._managerId = -1;
        this.clanInfoData = null;
        this.DonateInfoList.Clear();
    }

    public void UpdateClanInfo(Message.ClanInfoMacro ClanInfo, bool hasclan)
    {
        // The status-changed message fires only when the membership flag flips; replacing the
        // record while staying in or out of an alliance sends nothing.
        bool changed = !(this.hasClan == hasclan);
        this.clanInfoData = ClanInfo;
        this.hasClan = hasclan;
        if (changed)
        {
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onClanStatusChanges));
        }
    }

    #region MessageCenter
    public void RegisterListener()
    {
        // Both handlers must later be removed with UnRegisterListener using the same delegates.
        MsgCenter.GUICenter.AddListener(OnMsg, MsgInternalDefine.UIClan);
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    public void UnRegisterListener()
    {
        MsgCenter.GUICenter.RemoveListener(OnMsg, MsgInternalDefine.UIClan);
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        AbstractNetMessage data = msg.msgBody as AbstractNetMessage;
        if (data == null)
        {
            return;
        }

        switch (data.Type)
        {
            // Type 162 is handled as a role-info update; an alliance id of 0 while this player's
            // manager still reports an alliance triggers the leave path.
            case 162:
                {
                    GcRoleInfoUpdated roleinfo = data as GcRoleInfoUpdated;
                    if (roleinfo.AllianceId == 0 && Level.Instance.PlayerRole.ClanManager.HasClan())// 说明自己被逐出了
                    {
                        Debug.Log(roleinfo);
                        // Reset runs first, so HasClan is already false when the alliance center
                        // reacts and when LeaveClan is sent last.
                        Level.Instance.PlayerRole.ClanManager.Reset();
                        if (Level.Instance.PlayerRole.AllianceCenter != null)
                        {
                            Level.Instance.PlayerRole.AllianceCenter.ChangeAlliance();
                        }
                        //应在联盟变化回调之后
                        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.LeaveClan);
                    }
                }
                break;
        }

    }

    private void OnMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }

        // Any message that is not a UIClanMsg is ignored.
        UIClanMsg data = msg as UIClanMsg;
        if (data == null)
        {
            return;
        }
        switch (data.msgType)
        {
            case MsgUIClanDefine.CreateClan:
                {
                    string text = Localization.instance.Get("HINT_CLIENT_ALLIANCE_CREATION_SUCCESSFUL");
                    // After creation, shows the success text, returns to the main interface view
                    // and selects the alliance center building.
                    LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", text, Color.white, false, 0.0f);
                    UIManager.Instance.GotoView(typeof(ViewInterface), false);
                    MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Select, Level.Instance.PlayerRole.AllianceCenter));
                    break;
                }
            case MsgUIClanDefine.OperationResult:
                // The body is cast directly, so an OperationResult message must carry a
                // UIClanMsg.OperationResult body.
                UIClanMsg.OperationResult operationResult = (UIClanMsg.OperationResult)data.msgBody;
                switch (operationResult.Operation)
                {
                    case ClanMailMessageType.JoinIn:
                    case ClanMailMessageType.JoinInBeinvited:
                        if (operationResult.Result)
                        {
                            string text = Localization.instance.Get("HINT_CLIENT_ALLIANCE_JOIN_SUCCESSFUL");
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", text, Color.white, false, 0.0f);

                            string analyticsEventID = "Alliance_Join";
                            Dictionary<string, string> analyticsEventParamsDict = new Dictionary<string, string>();
                            // Joining by invitation and by request log the same analytics event,
                            // told apart by the Invited parameter.
                            analyticsEventParamsDict.Add("Invited", (operationResult.Operation == ClanMailMessageType.JoinInBeinvited) ? "True" : "False");
                            NativeBridges.LogEventWithParam(analyticsEventID, analyticsEventParamsDict);
                        }
                        else
                        {
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_ALLIANCE_JOIN_FAILED"), Color.white, false, 0.0f);

                        }
                        break;
                    case ClanMailMessageType.RequistHelp:
                        if (operationResult.Result)
                        {
                            // Stamps only the first cached request targeting the local player with
                            // the value from TimerManager.GetSecondFromTodayDateTime.
                            foreach (DonateMacro donateMacro in DonateInfoList)
                            {
                                if (donateMacro.TargetPlayerId == MapDataCollection.PlayerId)
                                {
                                    donateMacro.TargetDonateTime = TimerManager.GetSecondFromTodayDateTime();
                                    break;
                                }
                            }
                            // Starts the local cooldown; IsDonateNotInCd stays false until it runs
                            // out.
                            TimeToRequestHelp.SetTimer(ClanManager.TIME_REQUEST_HELP_CD, false);
                        }
                        break;
                    case ClanMailMessageType.Fire:
                        if (operationResult.Result)
                        {
                            //踢人
                            Message.CgGetClanMemberList sendData = new Message.CgGetClanMemberList(ClanId, true);
                            // Firing and appointing both alter the member list, so a fresh list
                            // for the current ClanId is requested.
                            NetMessageCenter.Instance.SendMessageImmediately(sendData);
                            Debug.Log(sendData);
                        }
                        break;
                    case ClanMailMessageType.Appoint:
                        if (operationResult.Result)
                        {
                            //任命
                            Message.CgGetClanMemberList sendData = new Message.CgGetClanMemberList(ClanId, true);
                            NetMessageCenter.Instance.SendMessageImmediately(sendData);
                            Debug.Log(sendData);
                        }
                        break;
                    case ClanMailMessageType.Leave:
                        // Logged whether or not the operation succeeded.
                        NativeBridges.LogEvent("Alliance_Leave");
                        break;

                }

                break;
        }
    }

    #endregion

    #region 援助捐兵数据
    public bool RefreshMailDonateInfo()
    {
        if (_enableLog)
        {
            Debug.Log("RefreshMailDonateInfo");
        }
        // Its boolean result decides in RefreshDonateInfo whether the alliance event badge is
        // incremented.
        return MailBoxManager.Instance.ClanEventBox.RefreshDonateMail(DonateInfoList);
    }

    /// <summary>
    /// 服务器定时下发捐赠信息
    /// </summary>
    /// <param name="msg"></param>
    public void RefreshDonateInfo(Message.GcDonateState msg)
    {
        if (_enableLog)
        {
            Debug.Log("RefreshDonateInfo cd time:" + msg.RemainTime);
        }
        // The server remaining time always overwrites the local cooldown, even when no donation
        // data changed.
        TimeToRequestHelp.SetTimer(msg.RemainTime, false);

        bool hasNewMessage = false, hasDeleteMes = false;
        if (msg.Donate != null)
        {
            if (_enableLog)
            {
                Debug.Log("Refresh Donate, count:" + msg.Donate.Length);
            }
            foreach (var donate in msg.Donate)
            {
                // Entries are keyed by TargetPlayerId: a differing entry replaces the cached one,
                // an unknown target is appended, an identical one is skipped. Example: the same
                // target with CurrentDonateCount 3 instead of 2 replaces it and marks new data.
                int index = DonateInfoList.FindIndex(item => item.TargetPlayerId == donate.TargetPlayerId);

                if (index != -1)
                {
                    if (!IsSameDonateMarco(DonateInfoList[index], donate))
                    {
                        //更新新来信息
                        hasNewMessage = true;
                        DonateInfoList[index] = donate;
                    }
                    else
                    {
                        //pass
                    }
                }
                else
                {
                    hasNewMessage = true;//只要出现新的数据，就认为有新的邮件
                    DonateInfoList.Add(donate);
                }
            }
        }

        if (msg.DeleteList != null && msg.DeleteList.Length > 0)
        {
            foreach (long targetId in msg.DeleteList)
            {
                // Any non-empty delete list counts as a deletion even when no cached entry matches
                // the id.
                hasDeleteMes = true;
                DonateInfoList.RemoveAll(item => item.TargetPlayerId == targetId);
            }
        }

        if (hasNewMessage || hasDeleteMes)
        {
            // Fully donated requests, where CurrentDonateCount equals MaxDonateCount, are dropped
            // only on an update that changed something, and before the mail box sees the list.
            DonateInfoList.RemoveAll(item => item.CurrentDonateCount == item.MaxDonateCount);
            if (HasClan())
            {
                // The badge grows by one only while in an alliance; the refresh message below is
                // sent either way.
                if (RefreshMailDonateInfo() || hasDeleteMes)
                {
                    ViewMsgCenter.AddCountToType(ViewMsgCenter.StateType.ClanEvent, 1);
                }
            }

            UIClanMsg.SendUIClanMsg(MsgUIClanDefine.ClanMsgRefreshed);
        }

    }

    public static bool IsSameDonateMarco(DonateMacro lh, DonateMacro rh)
    {
        // Equality over these four fields is what RefreshDonateInfo treats as unchanged.
        return lh.TargetPlayerId == rh.TargetPlayerId &&
            lh.TargetDonateTime == rh.TargetDonateTime &&
            lh.MaxDonateCount == rh.MaxDonateCount &&
            lh.CurrentDonateCount == rh.CurrentDonateCount;
    }

    /// <summary>
    /// 请求援助条件是否满足
    /// </summary>
    /// <returns></returns>
    public bool CanRequestDonate()
    {
        // Needs an expired cooldown and free capacity; example: a center maximum of 30 with
        // CurrentDonateCount 30 leaves capacity 0 and blocks the request.
        return IsDonateNotInCd() && GetFreeDonateCapacity() > 0;
    }

    public bool IsDonateNotInCd()
    {
        return TimeToRequestHelp.RealTimeLeft <= 0;
    }

    /// <summary>
    /// 读取联盟中心
    /// </summary>
    /// <returns></returns>
    public int GetFreeDonateCapacity()
    {
        if (Level.Instance.PlayerRole == null ||
            Level.Instance.PlayerRole.AllianceCenter == null)
        {
            // No role or no alliance center means no capacity.
            return 0;
        }
        int count = Level.Instance.PlayerRole.AllianceCenter.GetMaxDonateCount(-1);

        //获取当前捐兵容量
        count -= this.CurrentDonateCount;
        // Clamped at 0 so an over-full count never yields negative capacity; example: maximum 20,
        // current 25 gives 0.
        count = count < 0 ? 0 : count;
        return count;
    }

    /// <summary>
    /// Total housing space of received troops, written by RefreshDonatCount.
    /// </summary>
    public int CurrentDonateCount { get; set; }

    #endregion
    #region 捐赠兵力数据

    public int RefreshDonatCount()
    {
        Debug.Log("RefreshDonatCount");

        int count = 0;
        // Sums housing space times count for each entry, skipping counts of zero or below;
        // example: 4 troops of space 2 plus 1 of space 5 give 13.
        for (int i = soldierInfoList.Count - 1; i >= 0; i--)
        {
            byte type = soldierInfoList[i].type;
            short number = soldierInfoList[i].number;

            if (number <= 0)
                continue;

            int space = GetSpaceOfTroopByType(type);
            count += space * number;
        }

        this.CurrentDonateCount = count;
        // Sent after every recount, including after a clear.
        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.ClanTroopsRefreshed);
        return count;
    }

    public static int GetSpaceOfTroopByType(int type)
    {
        // The raw type is cast to TroopName to look up HousingSpace in the troop settings.
        return CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData
            .GetPropertyByKeyName((AutoGenerate.Type.TroopName)type).HousingSpace;
    }

    public void AddSoldierByMail(AllianceTroopMacro troopInfo)
    {
        Debug.LogWarning("add troops:" + troopInfo);
        bool hasAdd = false;
        for (int i = 0; i < soldierInfoList.Count; ++i)
        {
            // Troops merge into an entry only when both type and level match; otherwise a new
            // entry is added. Num is cast to byte first, so values above 255 keep only their low 8
            // bits.
            if (soldierInfoList[i].type == troopInfo.Type && soldierInfoList[i].lv == troopInfo.Level)
            {
                soldierInfoList[i].number += (byte)troopInfo.Num;
                hasAdd = true;
                break;
            }
        }

        if (!hasAdd)
        {
            var dropedTroopInfo = new DropedTroopInfo(troopInfo.Type, (byte)troopInfo.Num, troopInfo.Level);
            soldierInfoList.Add(dropedTroopInfo);
        }

        // Recounting after every add keeps CurrentDonateCount, and so the free capacity, in step
        // with the list.
        RefreshDonatCount();
    }

    public void CleanDonatedSoldiers()
    {
        Debug.LogWarning("CleanDonatedSoldiers");
        soldierInfoList.Clear();
        RefreshDonatCount();
    }

    #endregion

    public void RefreshMembers(PlayerInfoMacro[] PlayerList)
    {
        // Cleared first, so a null array leaves an empty list; the leader fields are not reset
        // when the new list holds no leader.
        Members.Clear();
        if (PlayerList == null)
        {
            return;
        }

        foreach (var item in PlayerList)
        {
            this.Members.Add(item);
            UpdateClanMemberInfo(item);
        }
    }

    public void RemoveMember(long playerId)
    {
        // Leader fields are left as they are even if the removed player was the leader.
        this.Members.RemoveAll(item => (item.Uid == playerId));
    }

    public void UpdateMemberInfo(PlayerInfoMacro info)
    {
        // Only known members are updated; an unknown Uid is ignored rather than added.
        int index = this.Members.FindIndex(item => item.Uid == info.Uid);
        if (index != -1)
        {
            this.Members[index] = info;
            UpdateClanMemberInfo(info);
        }
    }

    private void UpdateClanMemberInfo(PlayerInfoMacro info)
    {
        // Only an entry with IsManager equal to 1 changes the leader fields, so earlier values
        // persist until another leader entry arrives or Reset runs.
        if (info.IsManager == 1)
        {
            this.isManager = info.Uid == MapDataCollection.PlayerId;
            this._managerId = info.Uid;
        }
    }
    #endregion
}
