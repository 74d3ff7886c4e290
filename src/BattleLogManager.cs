/*
 * Runs the client side of player-versus-player raids and ranked challenges. It sends the search,
 * attack, revenge, cancel and replay requests, holds the matched defender's layout and fame
 * values, and builds and sends the end-of-battle report. Replies arrive through OnResiveNetMsg and
 * OnResiveGUIMsg, which Init registers. They fill the defender fields and the loot and challenge
 * log lists that views read through the getters. A raid runs MatchPlayer, DelMatchPlayer,
 * OnResiveAttackTargetInfo, OnStartAttack and then Level.OnAttack; AddDamage collects damage
 * during play and SendReportBattle closes the battle. The shared battle fields (defender uid,
 * battle id, revenge id, damage totals) are reset by CleanLastBattleInfo before each new search,
 * and _bCostAttack tracks whether the search gold still has to be refunded on failure.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Message;
using AutoGenerate.Type;

/// <summary>
/// Lazily created singleton whose state lives across battles. Init must run before any reply can
/// reach it, and Clean and CleanLastBattleInfo each reset only part of that state.
/// </summary>
class BattleLogManager
{
    #region singleton pattern
    /// <summary>
    /// The field is volatile and the getter tests it both outside and inside the lock. The lock is
    /// therefore taken only while no instance exists, and threads racing on first access still end
    /// up with a single instance.
    /// </summary>
    private static volatile BattleLogManager _instance = null;
    private static readonly object Lock = new object();

    public static BattleLogManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new BattleLogManager();
                    }
                }
            }
            return _instance;
        }
    }
    #endregion

    //key is challenge id value is unread count.
    static Dictionary<int, int> challengeUnread = new Dictionary<int, int>();
    /// <summary>
    /// Empties the static challenge-id to unread-count map in one step. Because the map is static,
    /// the clear affects every reader, not just this instance.
    /// </summary>
    public void SetAllChallengeLogRead()
    {
        challengeUnread.Clear();
    }

    /// <summary>
    /// Its droppable item set is replaced from each loot target's DropList in
    /// OnResiveAttackTargetInfo; challenge targets do not touch it.
    /// </summary>
    readonly public BattleDropedManager battleDropedManager = new BattleDropedManager();

    /// <summary>
    /// 进攻者uid，其实就是自己的id
    /// </summary>
    public long AttackerUid { get { return MapDataCollection.PlayerId; } }

    /// <summary>
    /// Backing field for _defenderUid. The value -1 is written on resets, and callers treat any
    /// value of zero or below as "no current defender".
    /// </summary>
    long _tmpUidDefender = 0;

    /// <summary>
    /// 防守者uid
    /// </summary>
    long _defenderUid
    {
        get { return _tmpUidDefender; }
        // Every write is logged, including the -1 written by Clean and CleanLastBattleInfo.
        set { _tmpUidDefender = value; DebugLog.Log(value); }
    }

    /// <summary>
    /// Each of the four fame values is held only as the byte array from BufferBite.Bite and is
    /// decoded with BufferBite.DebiteShort on every read. A read before any write first stores
    /// Bite(0) and decodes that.
    /// </summary>
    private byte[] _fame_atk_win_bytes = null;
    public short Fame_atk_win
    {
        get
        {
            if (_fame_atk_win_bytes == null) _fame_atk_win_bytes = BufferBite.Bite(0);
            return BufferBite.DebiteShort(_fame_atk_win_bytes);
        }
        set
        {
            _fame_atk_win_bytes = BufferBite.Bite(value);
        }
    }


    private byte[] _fame_atk_los_bytes = null;
    /// <summary>
    /// Like the other three fame values, it is written from the loot or challenge target reply, and
    /// each write replaces the stored array.
    /// </summary>
    public short Fame_atk_lose
    {
        get
        {
            if (_fame_atk_los_bytes == null) _fame_atk_los_bytes = BufferBite.Bite(0);
            return BufferBite.DebiteShort(_fame_atk_los_bytes);
        }
        set
        {

            _fame_atk_los_bytes = BufferBite.Bite(value);
        }
    }

    private byte[] _fame_def_win_bytes = null;
    public short Fame_def_win
    {
        get
        {
            if (_fame_def_win_bytes == null) _fame_def_win_bytes = BufferBite.Bite(0);
            return BufferBite.DebiteShort(_fame_def_win_bytes);
        }
        set
        {
            _fame_def_win_bytes = BufferBite.Bite(value);
        }
    }


    private byte[] _fame_def_los_bytes = null;
    public short Fame_def_lose
    {
        get
        {
            if (_fame_def_los_bytes == null) _fame_def_los_bytes = BufferBite.Bite(0);
            return BufferBite.DebiteShort(_fame_def_los_bytes);
        }
        set
        {
            _fame_def_los_bytes = BufferBite.Bite(value);
        }
    }

    // 组件掠夺上限
    public static EncryptedData<float> MaxDropRateFromServer = 0;


    /// <summary>
    /// Looked up fresh on every access from the challenge fame settings entry keyed by
    /// FameType.attack. Both fame adjusters use it as the smallest fame change they may return.
    /// </summary>
    private static int FameChangeMin {
        get
        {
            return CharacterDefineData.Instance.Manager.ChallengeFameSettingData.GetPropertyByKeyName((int)FameType.attack).FameChangeMin;
        }
    }

    /// <summary>
    /// Caps how much of the destroyed fraction reduces fame. It comes from the same FameType.attack
    /// settings entry and is compared against destoryPercent * 0.01.
    /// </summary>
    private static float ChallengeDestoryUpperLimit {
        get
        {
            return CharacterDefineData.Instance.Manager.ChallengeFameSettingData.GetPropertyByKeyName((int)FameType.attack).DestoryUpperLimit;
        }
    }

    /// <summary>
    /// Scales the defender's fame gain down by the destroyed fraction, capped at the upper limit,
    /// and never returns less than FameChangeMin. With example values base 20, destroy 50, limit
    /// 0.8 and min 3: 20 * (1 - 0.5) = 10 and max(3, 10) = 10. With destroy 100 the fraction is
    /// capped at 0.8, so 20 * 0.2 = 4 and the result is 4.
    /// </summary>
    public static int AdjustDefenderWinFame(int baseFameDefender, int destoryPercent)
    {
        return Mathf.CeilToInt(Mathf.Max(FameChangeMin, baseFameDefender * (1 - Mathf.Min(destoryPercent * 0.01f, ChallengeDestoryUpperLimit))));
    }

    /// <summary>
    /// Mirrors the defender formula for a loss, taking the minimum against -FameChangeMin so that a
    /// negative base yields a loss of at least FameChangeMin. Example with base -20, destroy 50,
    /// limit 0.8, min 3: -20 * 0.5 = -10 and min(-3, -10) = -10. With limit 1 and destroy 100 the
    /// product is 0, so the result is -3.
    /// </summary>
    public static int AdjustAttackerFaildFame(int baseFameAttacker, int destoryPercent)
    {
        return Mathf.CeilToInt(Mathf.Min((-1 * FameChangeMin), baseFameAttacker * (1 - Mathf.Min(destoryPercent * 0.01f, ChallengeDestoryUpperLimit))));
    }
    
    /// <summary>
    /// Rounds up the destroyed share of soul. For example, soul 30 at 45 percent gives 13.5, which
    /// ceils to 14; 0 percent gives 0.
    /// </summary>
    public static int AdjustFaildSoul(int soul, int destoryPercent)
    {
        return Mathf.CeilToInt(soul * destoryPercent * 0.01f);
    }

    
    /// <summary>
    /// Soul values are filled only by the challenge target reply; loot targets leave the previous
    /// values in place.
    /// </summary>
    public int LoseBattleSoul = 0;

    public int WinBattleSoul = 0;

    /// <summary>
    /// Damage totals for the current battle. They grow through AddDamage, are sent in both report
    /// messages, and are zeroed by CleanLastBattleInfo.
    /// </summary>
    float _totalDamage = 0;
    float _heroDamage = 0;

    /// <summary>
    /// Counts damage only while LevelStageConfig.Pvp is set, which OnStartAttack and
    /// OnStartChallengeAttack turn on. Hero damage is counted in both totals, non-hero damage only
    /// in the overall total.
    /// </summary>
    public void AddDamage(float damage, bool isHero)
    {
        if (LevelStageConfig.Pvp)
        {
            this._totalDamage += damage;
            this._heroDamage += (isHero) ? damage : 0;
        }
    }

    /// <summary>
    /// Appends without checking for duplicates, so a second log with the same battleId is hidden
    /// from GetBattleReportLog behind the first.
    /// </summary>
    public void AddBattleReportLog(BattleReportLog log) { _battleReportLogs.Add(log); }
    List<BattleReportLog> _battleReportLogs = new List<BattleReportLog>();
    public List<BattleReportLog> GetBattleReportLogs() { return _battleReportLogs; }
    /// <summary>
    /// Linear search that returns the first log with a matching battleId, or null when the list has
    /// none.
    /// </summary>
    public BattleReportLog GetBattleReportLog(short battleId)
    {
        BattleReportLog log = null;
        foreach (BattleReportLog tempLog in _battleReportLogs)
        {
            if (tempLog.battleId == battleId)
            {
                log = tempLog;
                break;
            }
        }
        return log;
    }

    public void AddChallengeReportLog(ChallengeReportLog log) { _challengeReportLogs.Add(log); }
    List<ChallengeReportLog> _challengeReportLogs = new List<ChallengeReportLog>();
    public List<ChallengeReportLog> GetChallengeReportLogs() { return _challengeReportLogs; }
    /// <summary>
    /// Same first-match search over the challenge logs; returns null when no id matches.
    /// </summary>
    public ChallengeReportLog GetChallengeReportLog(short battleId)
    {
        ChallengeReportLog log = null;
        foreach (ChallengeReportLog tempLog in _challengeReportLogs)
        {
            if (tempLog.battleId == battleId)
            {
                log = tempLog;
                break;
            }
        }
        return log;
    }

    //defender info start.
    int _newBattleLog = 0;

    /// <summary>
    /// Layout of the current defender. Each target info reply clears and refills these lists, and
    /// the getters return these same list objects, so a held reference shows the next refill too.
    /// </summary>
    List<Message.RecordBuildingInfoMacro> _recordBuildingInfos = new List<Message.RecordBuildingInfoMacro>();
    List<Message.RecordResourceProducingMacro> _recordResourceProducings = new List<Message.RecordResourceProducingMacro>();
    readonly List<Message.RecordSundryMacro> _sundryRecords = new List<Message.RecordSundryMacro>();
    readonly List<Message.RecordAdorningMacro> _adorningRecords = new List<Message.RecordAdorningMacro>();
    readonly List<Message.RecordTrapInfoMacro> _trapInfoRecords = new List<Message.RecordTrapInfoMacro>();

    public List<Message.RecordBuildingInfoMacro> GetDefenderRecordBuildingInfoList() { return _recordBuildingInfos; }
    public List<Message.RecordResourceProducingMacro> GetDefenderResourceProducingList() { return _recordResourceProducings; }
    public List<Message.RecordSundryMacro> GetDefenderSundry() { return _sundryRecords; }
    public List<Message.RecordAdorningMacro> GetDefenderAdorning() { return _adorningRecords; }

    /// <summary>
    /// Replay operation data from the last replay reply. It is cleared before each replay request
    /// so that OnReplay can tell whether any data arrived.
    /// </summary>
    byte[] _battleOpInfo = null;
    /// <summary>
    /// Tells OnResiveBattleReplay which log list to search. It is set by the two replay request
    /// methods just before sending.
    /// </summary>
    bool bIsChallengeBattle = false;
    EquipmentInfo _battleOpEquipmentInfo = null;
    /// <summary>
    /// Taken from the matching log's dropped hero when a replay arrives; stays null when the log
    /// has no dropped hero or no log matches.
    /// </summary>
    Message.HeroSlotInfoMarco[] _battleOpHeroSlotInfos = null;
    public byte[] GetBattleOpInfo() { return _battleOpInfo; }
    public EquipmentInfo GetBattleOpEquipmentInfo() { return _battleOpEquipmentInfo; }
    public Message.HeroSlotInfoMarco[] GetBattleOpHeroSlotInfos() { return _battleOpHeroSlotInfos; }

    public long DefenderUid { get { return _defenderUid; } }
    public long DefenderAllianceUid { get { return _tmpAllianceId; } }
    public byte DefenderAllianceIcon { get { return _tmpAllianceIcon; } }
    public string DefenderAllianceName { get { return _tmpAllianceName; } }

    /// <summary>
    /// The value -1 means no alliance. The alliance fields are written by both target info replies,
    /// by OnResivePlayerDetails and by SetDefenderAlliance, so they describe whichever of these ran
    /// last.
    /// </summary>
    long _tmpAllianceId = -1;
    public void SetDefenderAlliance(long allianceUid, byte icon,string name) { _tmpAllianceId = allianceUid; _tmpAllianceIcon = icon; _tmpAllianceName = name; }
    byte _tmpAllianceIcon = 0;
    string _tmpAllianceName;

    string _defenderName;
    ChallengeSectionType _defenderChallengeSectionType;
    int _defenderLevel ;
    


    public string DefenderName { get { return _defenderName; } }
    public ChallengeSectionType DefenderGroup { get { return _defenderChallengeSectionType; } }
    public int DefenderLevel { get { return _defenderLevel; } }


    /// <summary>
    /// Null until a player details reply arrives. RequestGetPlayerDetails clears it first, which
    /// lets OnViewPlayer use null as "not found".
    /// </summary>
    MapDataCollection _playerDetails;
    public MapDataCollection PlayerDetails {
        get { return _playerDetails; }
        set { _playerDetails = value; }
    }
    //defender info end.


    private BattleLogManager() { }

    /// <summary>
    /// Subscribes the two handlers to the network and UI message centres; nothing in this class
    /// reacts to replies until this has run.
    /// </summary>
    public void Init()
    {
        MsgCenter.NetworkCenter.AddListener(OnResiveNetMsg, MsgInternalDefine.Network);
        MsgCenter.GUICenter.AddListener(OnResiveGUIMsg, MsgInternalDefine.UI);
    }

    /// <summary>
    /// Resets defender, viewed player, unread loot count and alliance, but leaves the battle id,
    /// revenge id and damage totals untouched; CleanLastBattleInfo covers those.
    /// </summary>
    public void Clean()
    {
        _defenderUid = -1;
        _playerDetails = null;

        _newBattleLog = 0;

        _tmpAllianceId = -1;
        _tmpAllianceIcon = 0;
    }

    /// <summary>
    /// Called before each new search or attack request, and by both cancels, so that a report built
    /// later cannot pick up the previous battle's ids or damage. RequestAttackPlayer sets the
    /// revenge id only after calling it, because this method resets that id to -1.
    /// </summary>
    void CleanLastBattleInfo()
    {
        _revengeBattleId = -1;
        _defenderUid = -1;
        _battleId = -1;
        _totalDamage = 0;
        _heroDamage = 0;
    }

    /// <summary>
    /// The value -1 means no battle has been assigned. CancelBattle and CancelChallengeBattle send
    /// their cancel message only when it is zero or more.
    /// </summary>
    short _battleId = -1;

    /// <summary>
    /// the id of a battle
    /// </summary>
    public short BattleId { get { return _battleId; } }


    /// <summary>
    /// Any positive value makes SendReportBattle mark the report as a revenge rather than a loot.
    /// </summary>
    short _revengeBattleId = -1;
    /// <summary>
    /// revenge battleId, 
    /// </summary>
    public short RevengeBattleId { get { return _revengeBattleId; } }

    public int AttackLastTime { get { return 180; } }

    /// <summary>
    /// Cleared and refilled by each find-player reply; the getter returns this same list object.
    /// </summary>
    readonly List<Message.PlayerInfoMacro> _playerInfoList = new List<Message.PlayerInfoMacro>();
    public List<Message.PlayerInfoMacro> GetSearchedPlayerInfoList() { return _playerInfoList; }

    /// <summary>
    /// Builds the loot report and queues it. Ids of zero or below fall back to the stored attacker,
    /// defender and battle ids. Calling with Immediately false leaves the message queued for a
    /// later flush. The reply is handled in the GC_REPORT_BATTLE_SUC case, which calls sucessDel
    /// with 1.
    /// </summary>
    public void SendReportBattle(BattleReport report,
								 MsgTools.DelOnMsgResponse sucessDel,
								 long attackerId = -1, 
								 long defendId = -1, 
								 short battleId = -1, 
								 bool Immediately = true)
    {
        CgReportBattle msg = MessageFactory.NewMessage(MessageType.CG_REPORT_BATTLE) as CgReportBattle;
        // Falls back to the local player's id when no positive attacker id is given.
        msg.AttackerUid = attackerId > 0 ? attackerId : AttackerUid;
        if (defendId <= 0)
        {
            msg.DefenderUid = _defenderUid;
            DebugLog.Assert(_defenderUid != -1);
        }
        else
        {
            msg.DefenderUid = defendId;
            DebugLog.Assert(defendId != -1);
        }

        // Without a positive defender id nothing is sent, no achievement or save runs, and
        // sucessDel is not stored.
        if (msg.DefenderUid <= 0)
        {
            return;
        }

        msg.BattleId = (battleId <= 0) ? _battleId : battleId;

        msg.RevengeBattleId = _revengeBattleId;
        
        // The revenge id set by RequestAttackPlayer survives until the next CleanLastBattleInfo,
        // so every report sent in between is typed Revenge.
        if (_revengeBattleId > 0)
        {
            msg.BattleType = (int)BattleRole.AggressorType.Revenge;
        }
        else
        {
            msg.BattleType = (int)BattleRole.AggressorType.Loot;
        }

        // The report holds a whole percent and the message a fraction, so 75 becomes 0.75;
        // FillBattleReportByMacro multiplies by 100 on the way back.
        float damageExtent = report.damageExtent / 100f;

        DropedTroopInfoMacro[] DropedTroopInfoList = null;
        // dropedTroopInfo must not be null because Count is read directly. An empty list is sent
        // as a null array rather than an empty one.
        if (report.dropedTroopInfo.Count > 0)
        {
            DropedTroopInfoList = new DropedTroopInfoMacro[report.dropedTroopInfo.Count];
            for (int i = 0; i < DropedTroopInfoList.Length; ++i)
            {
                DropedTroopInfoList[i] = new DropedTroopInfoMacro(report.dropedTroopInfo[i].type, report.dropedTroopInfo[i].number, report.dropedTroopInfo[i].lv);
            }
        }

        DropedHeroInfoMacro DropedHeroInfo = null;
        if (report.dropedHeroInfo != null)
        {
            DropedHeroInfo = new DropedHeroInfoMacro(report.dropedHeroInfo.type, report.dropedHeroInfo.lv, report.dropedHeroInfo.exp, report.dropedHeroInfo.life, report.dropedHeroInfo.skillInfos, TimerManager.GetSecondFromTodayDateTime(), report.dropedHeroInfo.slotInfos);
        }

        // An empty or missing damaged-building list is also sent as null.
        msg.Report = new BattleReportMacro(report.bVictory, damageExtent, report.gold, report.energy, report.heroGetExp, DropedTroopInfoList, DropedHeroInfo, report.isDropAllianceTroop, (report.damagedBuildingList != null && report.damagedBuildingList.Count > 0) ? report.damagedBuildingList.ToArray() : null, report.starNum, false, _heroDamage, _totalDamage);
        DebugLog.Log("send to server with damage, hero:" + _heroDamage + ", total:" + _totalDamage);
        msg.OpData = report.opDatas;
        msg.BattleTime = report.lastTime;
        NetMessageCenter.Instance.AddMessage(msg);

        // Runs after the message is queued but before it is flushed. The local battle record it
        // writes is cleared again only when the success reply arrives.
        CheckBattleEndAchievement(report, msg.BattleId, msg.DefenderUid);

        Level.Instance.LevelSave2Server();

		// Stored for the success reply handler. The loading animation starts only when a callback
		// is present, matching the handler, which stops the animation before calling it.
		_sendReportDel = sucessDel;
		
        if (Immediately == true)
        {
            if (_sendReportDel != null)
            {
                LoadManager.Instance.PlayLoadingAnim();
            }
            NetMessageCenter.Instance.Flush();
            UnityEngine.Debug.Log("SendReportBattle");
        }
    }

    /// <summary>
    /// Challenge form of the report. It uses the same id fallbacks, early return and flush rules,
    /// but carries no revenge type, loot, hero experience, star count or damaged buildings, and its
    /// reply is the GC_REPORT_CHALLENGE_SUC case.
    /// </summary>
    public void SendReportBattle(ChallengeReport report,
								   MsgTools.DelOnMsgResponse sucessDel,
								   long attackerId = -1,
								   long defendId = -1,
								   short battleId = -1,
								   bool Immediately = true)
    {
        CgReportChallenge msg = MessageFactory.NewMessage(MessageType.CG_REPORT_CHALLENGE) as CgReportChallenge;
        msg.AttackerUid = attackerId > 0 ? attackerId : AttackerUid;
        if (defendId <= 0)
        {
            msg.DefenderUid = _defenderUid;
            DebugLog.Assert(_defenderUid != -1);
        }
        else
        {
            msg.DefenderUid = defendId;
            DebugLog.Assert(defendId != -1);
        }

        if (msg.DefenderUid <= 0)
        {
            return;
        }
        // Battle id fallback as in the loot report: zero or below uses the stored _battleId.
        msg.BattleId = (battleId <= 0) ? _battleId : battleId;

        float damageExtent = report.damageExtent / 100f;

        DropedTroopInfoMacro[] DropedTroopInfoList = null;
        if (report.dropedTroopInfo.Count > 0)
        {
            DropedTroopInfoList = new DropedTroopInfoMacro[report.dropedTroopInfo.Count];
            for (int i = 0; i < DropedTroopInfoList.Length; ++i)
            {
                DropedTroopInfoList[i] = new DropedTroopInfoMacro(report.dropedTroopInfo[i].type, report.dropedTroopInfo[i].number, report.dropedTroopInfo[i].lv);
            }
        }

        DropedHeroInfoMacro DropedHeroInfo = null;
        if (report.dropedHeroInfo != null)
        {
            DropedHeroInfo = new DropedHeroInfoMacro(report.dropedHeroInfo.type, report.dropedHeroInfo.lv, report.dropedHeroInfo.exp, report.dropedHeroInfo.life, report.dropedHeroInfo.skillInfos, TimerManager.GetSecondFromTodayDateTime(), report.dropedHeroInfo.slotInfos);
        }

        msg.Report = new ChallengeReportMacro(report.bVictory, damageExtent, DropedTroopInfoList, DropedHeroInfo, report.isDropAllianceTroop, _heroDamage, _totalDamage);
        DebugLog.Log("send to server with damage, hero:" + _heroDamage + ", total:" + _totalDamage);
        msg.OpData = report.opDatas;
        msg.BattleTime = report.lastTime;
        NetMessageCenter.Instance.AddMessage(msg);

        // Calls the ChallengeReport overload, which records a challenge battle and adds fame
        // rather than loot to the achievement data.
        CheckBattleEndAchievement(report, msg.BattleId, msg.DefenderUid);

        Level.Instance.LevelSave2Server();
		
		_sendReportDel = sucessDel;
		
        if (Immediately == true)
        {
            if (_sendReportDel != null)
            {
                LoadManager.Instance.PlayLoadingAnim();
            }
            NetMessageCenter.Instance.Flush();
            UnityEngine.Debug.Log("SendChallengeReportBattle");
        }
    }

    /// <summary>
    /// Does nothing while no level exists or one is being entered. OnReplay runs on the reply and
    /// starts playback only if op data came back.
    /// </summary>
    public void SendGetBattleReplay(short id)
    {
        if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
            return;

        // Selects the loot log list for the equipment and hero slot lookup in
        // OnResiveBattleReplay.
        bIsChallengeBattle = false;
        _battleOpInfo = null;

        CgGetBattleReplay msg = new CgGetBattleReplay(MapDataCollection.PlayerId, id);
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnReplay);
    }

    /// <summary>
    /// Sets the challenge flag; the reply to this request is then dispatched through the
    /// GC_CHALLENGE_REPLAY case.
    /// </summary>
    public void SendGetChallengeReplay(short id)
    {
        if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
            return;

        bIsChallengeBattle = true;
        _battleOpInfo = null;
        CgGetChallengeReplay msg = new CgGetChallengeReplay(MapDataCollection.PlayerId, id);
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnReplay);
    }

    /// <summary>
    /// Zeroes the unread loot count before asking, so the count the refresh handler rebuilds does
    /// not add to the old one. The message bypasses the wait mechanism and is sent at once.
    /// </summary>
    public void RequestBattleLogs()
    {
        _newBattleLog = 0;
        CgRequestBattleLogs msg = (CgRequestBattleLogs)MessageFactory.NewMessage(MessageType.CG_REQUEST_BATTLE_LOGS);
        msg.Uid = MapDataCollection.PlayerId;
        NetMessageCenter.Instance.SendMessageImmediately(msg);
    }

    /// <summary>
    /// Sum of the unread loot logs counted here and the unread challenge counter kept on
    /// ViewEnemyRaid.
    /// </summary>
    public int TotalBattleLogCount { get { return _newBattleLog + ViewEnemyRaid.newChallengeLog; } }
    public int newLootBattleLogNum { get { return _newBattleLog; } set { _newBattleLog = value; } }

    /// <summary>
    /// Returns at once when no defender is set. A cancel is sent only when a battle id has been
    /// assigned, but the last battle's state is cleared in either case.
    /// </summary>
    public void CancelBattle()
    {
        if (_defenderUid <= 0) return;

        if (_battleId >= 0)
        {
            DebugLog.Log("cancel battle");
            CgCancelBattle msg = (CgCancelBattle)MessageFactory.NewMessage(MessageType.CG_CANCEL_BATTLE);
            msg.DisarmUid = _defenderUid;
            msg.PlayerId = AttackerUid;
            msg.BattleId = _battleId;
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
        CleanLastBattleInfo();
    }

    /// <summary>
    /// Same rules as CancelBattle, with the challenge cancel message.
    /// </summary>
    public void CancelChallengeBattle()
    {
        if (_defenderUid <= 0) return;

        if (_battleId >= 0)
        {
            DebugLog.Log("cancel challenge battle");
            CgCancelChallenge msg = (CgCancelChallenge)MessageFactory.NewMessage(MessageType.CG_CANCEL_CHALLENGE);
            msg.DisarmUid = _defenderUid;
            msg.PlayerId = AttackerUid;
            msg.BattleId = _battleId;
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
        CleanLastBattleInfo();
    }

    /// <summary>
    /// True only between a paid search and the point where it either finds a target or refunds.
    /// Every refund clears it again, so later failure paths cannot refund the same search a second
    /// time.
    /// </summary>
    bool _bCostAttack = false;

    /// <summary>
    /// Refuses to start while another request is awaiting its reply or a level is loading.
    /// </summary>
    public void MatchPlayer()
    {
        if (MsgTools.Instance.IsWait()) return;

        if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
            return;

        // Cleared before charging, so a refund can only follow a charge that reached
        // DelMatchPlayer.
        _bCostAttack = false;
        int nCost = GetMatchCost();
        // The search itself starts in DelMatchPlayer, which is passed to GoldCost as its callback.
        Level.Instance.PlayerRole.ResourceManager.GoldCost(nCost, false, DelMatchPlayer);
    }

    /// <summary>
    /// Requires the arena building to exist at level 1 or above. A battle already in progress is
    /// cancelled by a queued message that goes out with the status request below. Continues in
    /// OnRequestSearchChallengePlayer only after DelParseGcChangeChallengeStatusResult accepts the
    /// status reply.
    /// </summary>
    public void MatchChallengePlayer()
    {
        if (Level.Instance.PlayerRole == null || Level.Instance.PlayerRole.BuildingArena == null
            || Level.Instance.PlayerRole.BuildingArena.BuildingLevel <= 0)
        {
            return;
        }
        
        if (MsgTools.Instance.IsWait()) return;

        if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
            return;

        // AddMessage only queues the cancel, so it reaches the server alongside the following
        // request rather than on its own.
        if (_defenderUid > 0)
        {
            CgCancelChallenge cancelAttackMsg = (CgCancelChallenge)MessageFactory.NewMessage(MessageType.CG_CANCEL_CHALLENGE);
            cancelAttackMsg.DisarmUid = DefenderUid;
            cancelAttackMsg.PlayerId = AttackerUid;
            cancelAttackMsg.BattleId = _battleId;
            NetMessageCenter.Instance.AddMessage(cancelAttackMsg);
        }

        LoadManager.Instance.PlayLoadingAnim();
        CleanLastBattleInfo();
        CgChangeChallengeStatus msg = new CgChangeChallengeStatus(AttackerUid);
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnRequestSearchChallengePlayer, MessageType.GC_CHANGE_CHALLENGE_STATUS_RESULT, DelParseGcChangeChallengeStatusResult);
    }

    /// <summary>
    /// Returns -1 and shows the search-failed box (whose button goes home) when the reply is
    /// missing or reports failure; returns 1 otherwise.
    /// </summary>
    private int DelParseGcChangeChallengeStatusResult(IInGameMessage msg)
    {
        GcChangeChallengeStatusResult msgResult = msg as GcChangeChallengeStatusResult;

        if (msgResult == null || msgResult.Result == false)
        {
            string strHint = Localization.instance.Get("HINT_SERVER_MESSAGE_SEARCH_FAILED");
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(strHint, strHint, Localization.instance.Get("OKAY"), string.Empty, OnBackHome, 0, MessageBoxManager.MessageBoxType.OkCancel);
            return -1;// 失败了按回城的按钮处理
        }

        return 1;
    }

    void OnRequestSearchChallengePlayer(int result)
    {
        // A negative result means the status change failed and the message box is already showing,
        // so nothing more is sent.
        if (result < 0)
        {
            return;
        }
        NativeBridges.LogEvent(UserLogEventDefine.PVP_SEARCH);
        // Ends the wait on the status request before starting a new wait for the target request.
        MsgTools.Instance.StopWaite();
        LoadManager.Instance.PlayLoadingAnim();
        CleanLastBattleInfo();
        CgMarchChallengeTargetById msg = new CgMarchChallengeTargetById(AttackerUid);
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnStartChallengeAttack);
    }

    /// <summary>
    /// Like MatchChallengePlayer but asks for one specific target id through CgGmChallengeById,
    /// with no arena check and no status change.
    /// </summary>
    public void ChallengePlayerById(long id)
    {
        if (MsgTools.Instance.IsWait()) return;

        if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
            return;

        if (_defenderUid > 0)
        {
            CgCancelChallenge msg = (CgCancelChallenge)MessageFactory.NewMessage(MessageType.CG_CANCEL_CHALLENGE);

            msg.DisarmUid = DefenderUid;
            msg.PlayerId = AttackerUid;
            msg.BattleId = _battleId;

            NetMessageCenter.Instance.AddMessage(msg);
        }

        CleanLastBattleInfo();
        CgGmChallengeById attackAppointMsg = new CgGmChallengeById(AttackerUid, id);
        MsgTools.Instance.SendMsgAndWaitResponse(attackAppointMsg, OnStartChallengeAttack);
    }

    /// <summary>
    /// Starts a loot attack on a given player. No gold is charged, and any current defender is
    /// dropped without sending a cancel.
    /// </summary>
    public void AttackPlayer(long id)
    {
	    if (MsgTools.Instance.IsWait()) return;

	    if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
		    return;

	    CleanLastBattleInfo();
	    CgAttackAppointTarget attackAppointMsg = new CgAttackAppointTarget(MapDataCollection.PlayerId, id);
	    MsgTools.Instance.SendMsgAndWaitResponse(attackAppointMsg, OnStartAttack);
    }

    /// <summary>
    /// Computes the search price from the main hall level, rounds it to the nearest ten, then adds
    /// any cost buff. The refund paths call it again at refund time, so the refund equals the price
    /// as it stands then.
    /// </summary>
    public static int GetMatchCost()
    {
        int initialCost = LevelStageConfig.PVPSearchCostInitial;
        int deltaCost = LevelStageConfig.PVPSearchCostDelta;
        int MainHallLevel = Level.Instance.PlayerRole.BuildingMain.BuildingLevel;

        // With example values initial 100 and delta 50: level 2 gives 50 * 1 - 50 * 0 + 100 = 150.
        // Level 3 gives 50 * 2^1.75 (about 168.18) - 50 * 1 + 100, which is about 218.18.
        float fCost = MainHallLevel == 1 ? initialCost : (deltaCost * Mathf.Pow(MainHallLevel - 1, 1.75f) - deltaCost * Mathf.Pow(MainHallLevel - 2, 0.5f) + initialCost);

        // Rounds to the nearest ten with halves going up: 218.18 leaves a remainder of 8.18, drops
        // to 210 and rises to 220, while 150 stays 150.
        float temp = fCost % 10;
        fCost -= temp;
        if (temp >= 5) fCost += 10;

        // The buff's effect is computed from the already rounded cost and rounded on its own, so
        // the final price may no longer be a multiple of ten.
        GameBuff buff = GameBuffManager.Instance.GetBuff(BufType.MatchPlayerCostEnhance);
        if (buff != null)
            fCost += (int)Mathf.Round(buff.GetTotalEffectValue(fCost));

        int nCost = Mathf.RoundToInt(fCost);
        return nCost;
    }

    /// <summary>
    /// Runs once the search gold has been taken. It marks the charge as refundable, queues a cancel
    /// for any current defender, clears the last battle, and sends the search whose reply leads to
    /// OnStartAttack.
    /// </summary>
    void DelMatchPlayer()
    {
        NativeBridges.LogEvent(UserLogEventDefine.PVP_SEARCH);
        _bCostAttack = true;

        LoadManager.Instance.PlayLoadingAnim();

        if (_defenderUid > 0)
        {
            CgCancelBattle cancelAttackMsg = (CgCancelBattle)MessageFactory.NewMessage(MessageType.CG_CANCEL_BATTLE);
            cancelAttackMsg.DisarmUid = DefenderUid;
            cancelAttackMsg.PlayerId = AttackerUid;
            cancelAttackMsg.BattleId = _battleId;
            NetMessageCenter.Instance.AddMessage(cancelAttackMsg);
        }

        CleanLastBattleInfo();
        CgMarchAttackTargetById msg = (CgMarchAttackTargetById)MessageFactory.NewMessage(MessageType.CG_MARCH_ATTACK_TARGET_BY_ID);
        msg.AttackerUid = AttackerUid;
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnStartAttack);
    }

    /// <summary>
    /// Starts a revenge attack on the attacker from a log entry. There is no busy or level check
    /// here, unlike the other attack requests.
    /// </summary>
    public void RequestAttackPlayer(long playerId, short battleId)
    {
        // 加载 动作
        LoadManager.Instance.PlayLoadingAnim();

        CgRevenge msg = (CgRevenge)MessageFactory.NewMessage(MessageType.CG_REVENGE);
        msg.AttackerId = MapDataCollection.PlayerId;
        msg.DefenceId = playerId;
        msg.BattleId = battleId;
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnStartAttack);

        // Must stay after the send and before setting _revengeBattleId, because
        // CleanLastBattleInfo would reset the revenge id to -1.
        CleanLastBattleInfo();
        _revengeBattleId = battleId;
        _bCostAttack = false;
    }

    /// <summary>
    /// Asks for a player's base to view. The details field is cleared first so that OnViewPlayer
    /// can report a miss when no details arrive.
    /// </summary>
    public void RequestGetPlayerDetails(long playerId)
    {
        if (MsgTools.Instance.IsWait()) return;

        if (Level.Instance == null || Level.Instance.IsGotoLevel() == true)
            return;

        LoadManager.Instance.PlayLoadingAnim();

        _playerDetails = null;
        // Sends a Dismantle building message to the UI centre before the request goes out.
        MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.Dismantle));
        CgGetPlayerDetails msg = (CgGetPlayerDetails)MessageFactory.NewMessage(MessageType.CG_GET_PLAYER_DETAILS);
        msg.Uid = MapDataCollection.PlayerId;
        msg.PlayerId = playerId;
        MsgTools.Instance.SendMsgAndWaitResponse(msg, OnViewPlayer);
    }

    /// <summary>
    /// Applies the loot target reply. All defender, fame, drop-rate and alliance fields are
    /// overwritten before the not-found test, so after a miss they hold the failed reply's values.
    /// </summary>
    public void OnResiveAttackTargetInfo(GcAttackTargetInfo msg)
    {
        _defenderUid = msg.DefenderUid;
        _battleId = msg.BattleId;

        _defenderName = TitleManager.FillPlayerNameWithTitle(msg.TargetName, msg.TargetTitle, TitleManager.FillStyle.TwoLineWithBrackets);
        _defenderLevel = msg.TargetLevel;
        Fame_atk_win = msg.Fame_atk_win;
        Fame_atk_lose = msg.Fame_atk_lose;
        Fame_def_win = msg.Fame_def_win;
        Fame_def_lose = msg.Fame_def_lost;

        MaxDropRateFromServer = msg.DropLoot;

        _tmpAllianceId = msg.AllianceId;
        _tmpAllianceIcon = msg.AllianceIconType;
        _tmpAllianceName = msg.AllianceName;

        // A negative uid or missing building list means no target. OnStartAttack later tests for
        // uid zero or below, so a zero uid passes this check but fails there.
        if (_defenderUid < 0 || msg.RecordBuildingInfoList == null)
        {
            //the target not found.
            if (_bCostAttack == true)
            {
                // Refunds the search price once and clears the flag so the later OnStartAttack
                // check does not refund again.
                Level.Instance.PlayerRole.ResourceManager.AddGold(GetMatchCost());
                _bCostAttack = false;
            }

            MsgTools.Instance.StopWaite();

            string strHint = Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE");
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(strHint, Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"), Localization.instance.Get("OKAY"), string.Empty, OnBackHome, 0, MessageBoxManager.MessageBoxType.OkCancel);
            return;
        }

        // Target found, so the search gold is now spent for good and no longer refundable.
        _bCostAttack = false;

        //fill defender info.
        _recordBuildingInfos.Clear();
        for (int i = 0; i < msg.RecordBuildingInfoList.Length; ++i)
        {
            _recordBuildingInfos.Add(msg.RecordBuildingInfoList[i]);
        }

        // Every record array in the reply is read directly and must be non-null once the building
        // list is present; each list is cleared and then copied element by element.
        _recordResourceProducings.Clear();
        for (int i = 0; i < msg.ResourceProducingRecords.Length; ++i)
        {
            _recordResourceProducings.Add(msg.ResourceProducingRecords[i]);
        }

        _sundryRecords.Clear();
        foreach (var record in msg.SundryRecord)
        {
            _sundryRecords.Add(record);
        }

        _adorningRecords.Clear();
        foreach (var record in msg.AdorningRecords)
        {
            _adorningRecords.Add(record);
        }

        _trapInfoRecords.Clear();
        foreach (var record in msg.TrapRecords)
        {
            _trapInfoRecords.Add(record);
        }

        // Sets up the droppable items from this target's drop list; the challenge reply has no
        // equivalent step.
        battleDropedManager.InitCanDropedItems(msg.DropList);
    }

    /// <summary>
    /// Applies the challenge target reply in the same order as the loot version, adding the group
    /// and soul values. There is no refund step because a challenge search charges no gold here.
    /// </summary>
    public void OnResiveAttackTargetInfo(GcChallengeTargetInfo msg)
    {
        _defenderUid = msg.DefenderUid;
        _battleId = msg.BattleId;

        _defenderName = TitleManager.FillPlayerNameWithTitle(msg.TargetName, msg.TargetTitle, TitleManager.FillStyle.TwoLineWithBrackets);
        _defenderLevel = msg.TargetLevel;
        _defenderChallengeSectionType = (ChallengeSectionType)msg.Group;

        Fame_atk_win = msg.Fame_atk_win;
        Fame_atk_lose = msg.Fame_atk_lose;
        Fame_def_win = msg.Fame_def_win;
        Fame_def_lose = msg.Fame_def_lost;
        LoseBattleSoul = msg.LoseBattleSoul;
        WinBattleSoul = msg.WinBattleSoul;
        _tmpAllianceId = msg.AllianceId;
        _tmpAllianceIcon = msg.AllianceIconType;
        _tmpAllianceName = msg.AllianceName;

        // Same not-found rule as the loot reply: a negative uid or missing building list.
        if (_defenderUid < 0 || msg.RecordBuildingInfoList == null)
        {
            //the target not found.
            MsgTools.Instance.StopWaite();

            string strHint = Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE");
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(strHint, Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"), Localization.instance.Get("OKAY"), string.Empty, OnBackHome, 0, MessageBoxManager.MessageBoxType.OkCancel);
            return;
        }

        //fill defender info.
        _recordBuildingInfos.Clear();
        for (int i = 0; i < msg.RecordBuildingInfoList.Length; ++i)
        {
            _recordBuildingInfos.Add(msg.RecordBuildingInfoList[i]);
        }

        // Challenge targets supply no producing records, so the list is only emptied, which leaves
        // no producing records from an earlier loot target.
        _recordResourceProducings.Clear();

        _sundryRecords.Clear();
        foreach (var record in msg.SundryRecord)
        {
            _sundryRecords.Add(record);
        }

        _adorningRecords.Clear();
        foreach (var record in msg.AdorningRecords)
        {
            _adorningRecords.Add(record);
        }

        _trapInfoRecords.Clear();
        foreach (var record in msg.TrapRecords)
        {
            _trapInfoRecords.Add(record);
        }

    }

    /// <summary>
    /// Replaces both log lists with the server's full copies and rebuilds the unread counts.
    /// Entries are reused by index, extra ones are cut off and missing ones appended. Each unread
    /// log where the attacker lost also raises the local defend-success achievement count.
    /// </summary>
    public void OnResiveBattleReports(GcRefreshBattleReportLog msg)
    {
        // Recounted from scratch each refresh; the challenge counter on ViewEnemyRaid is not reset
        // here and only grows.
        _newBattleLog = 0;
        if (msg.BattleReportLogList != null)
        {
            if (msg.BattleReportLogList != null)
            { DebugLog.Log("OnResiveBattleReports BattleReportLogList " + msg.BattleReportLogList.Length); }

            // Trims first. For example, 5 stored and 3 incoming removes indices 3 and 4, so the
            // loop below only overwrites.
            int newLength = msg.BattleReportLogList.Length;
            if (newLength < _battleReportLogs.Count)
                _battleReportLogs.RemoveRange(newLength, _battleReportLogs.Count - newLength);

            LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);

            // When the list is shorter, one blank log is appended per early iteration until the
            // count reaches newLength. Since every index is then fully overwritten, this ends the
            // same as appending at the end. For example, 2 stored and 4 incoming appends during i
            // = 0 and i = 1.
            for (int i = 0; i < newLength; i++)
            {
                if (_battleReportLogs.Count < newLength)
                {
                    _battleReportLogs.Add(new BattleReportLog());
                }

                BattleReportLog log = _battleReportLogs[i];
                Message.BattleReportLogMacro macro = msg.BattleReportLogList[i];

                log.attackerUid = macro.AttackerId;
                log.battleId = macro.BattleId;
                log.attackerName = macro.AttackerName;
                log.attackerTitle = macro.AttackerTitle;
                log.attackerLevel = macro.AttackerLevel;
                log.attackerChallengeSectionType = (ChallengeSectionType)macro.Group;
                log.attackTime = macro.AttackTime;
                log.bRead = macro.IsRead;
                log.bHasReplay = macro.HasOpData;
                // A log whose report came from a revenge cannot itself be revenged.
                log.bCanRevenge = !macro.Report.IsRevenge;

                log.report = new BattleReport();
                FillBattleReportByMacro(log.report, macro.Report);
                log.report.bRead = macro.IsRead;

                log.equipmentInfo = null;
                if (macro.HeroEquipment != null)
                {
                    log.equipmentInfo = new EquipmentInfo();
                    FillEquipmentInfoByMacro(log.equipmentInfo, macro.HeroEquipment);
                }

                // Only unread entries add to the unread count and the achievement. bVictory is the
                // attacker's result, so false counts as a successful defence.
                if (log.bRead == false)
                {
                    _newBattleLog++;

                    if (log.report.bVictory == false)
                    {
                        map.achievementData.MpDefendSucess++;
                        AchievementManager.Instance.TriggerAchievement(TriggerType.DefendSuccessfully, map.achievementData.MpDefendSucess, "Multiplayer", true);
                    }
                }
            }
        }

        if (msg.ChallengeReportLogList != null)
        {
            if (msg.BattleReportLogList != null)
            { DebugLog.Log("OnResiveBattleReports ChallengeReportLogList " + msg.ChallengeReportLogList.Length); }

            // Same trim-and-reuse scheme for challenge logs. The fame values are copied from the
            // log macro rather than the inner report.
            int newLength = msg.ChallengeReportLogList.Length;
            if (newLength < _challengeReportLogs.Count)
                _challengeReportLogs.RemoveRange(newLength, _challengeReportLogs.Count - newLength);

            LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);

            for (int i = 0; i < newLength; i++)
            {

                if (_challengeReportLogs.Count < newLength)
                {
                    _challengeReportLogs.Add(new ChallengeReportLog());
                }

                ChallengeReportLog log = _challengeReportLogs[i];
                Message.ChallengeReportLogMacro macro = msg.ChallengeReportLogList[i];

                log.attackerUid = macro.AttackerId;
                log.battleId = macro.BattleId;
                log.attackerName = macro.AttackerName;
                log.attackerTitle = macro.AttackerTitle;
                log.attackerLevel = macro.AttackerLevel;
                log.attackerChallengeSectionType = (ChallengeSectionType)macro.Group;
                log.attackTime = macro.AttackTime;
                log.bRead = macro.IsRead;
                log.bHasReplay = macro.HasOpData;

                log.report = new ChallengeReport();
                FillChallengeReportByMacro(log.report, macro.Report);
                log.report.Fame_atk_win = macro.Fame_atk_win;
                log.report.Fame_atk_lose = macro.Fame_atk_lose;
                log.report.Fame_def_win = macro.Fame_def_win;
                log.report.Fame_def_lost = macro.Fame_def_lost;
                log.report.Defender_Fame = macro.DefFame;
                log.report.bRead = macro.IsRead;

                log.equipmentInfo = null;
                if (macro.HeroEquipment != null)
                {
                    log.equipmentInfo = new EquipmentInfo();
                    FillEquipmentInfoByMacro(log.equipmentInfo, macro.HeroEquipment);
                }

                // Unread challenge logs bump the shared ViewEnemyRaid counter and register their
                // battle id with ViewBattleLog.
                if (log.bRead == false)
                {
                    ViewEnemyRaid.newChallengeLog++;
                    ViewBattleLog.AddChallengeLogCount(log.battleId);
                    if (log.report.bVictory == false)
                    {
                        map.achievementData.MpDefendSucess++;
                        AchievementManager.Instance.TriggerAchievement(TriggerType.DefendSuccessfully, map.achievementData.MpDefendSucess, "Multiplayer", true);
                    }
                }
            }
        }

        // The view is told only when at least one unread loot log arrived.
        if (_newBattleLog > 0)
        {
            ViewBattleLog.AddLootBattleLogCount(_newBattleLog);
        }
    }

    /// <summary>
    /// Handles one new challenge log pushed by the server. It updates the player's fame in the
    /// saved record and on the live role when a level exists, then appends the log. A reply without
    /// a challenge report changes nothing.
    /// </summary>
    public void OnResiveBattleReport(GcNewBattleReport msg)
    {
        if (msg.ChallengeReport != null)
        {
            if (Level.Instance != null)
            {
                RecordManager.Instance().CurrentMapData.roleRecord.PlayerFame = msg.CurFame;
                if (Level.Instance.PlayerRole != null)
                    Level.Instance.PlayerRole.PlayerFame = RecordManager.Instance().CurrentMapData.roleRecord.PlayerFame;
            }

            // Always appended at the end with no duplicate check against existing battle ids.
            _challengeReportLogs.Add(new ChallengeReportLog());
            int i = _challengeReportLogs.Count - 1;

            LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);

            ChallengeReportLog log = _challengeReportLogs[i];
            Message.ChallengeReportLogMacro macro = msg.ChallengeReport;

            log.attackerUid = macro.AttackerId;
            log.battleId = macro.BattleId;
            log.attackerName = macro.AttackerName;
            log.attackerTitle = macro.AttackerTitle;
            log.attackerLevel = macro.AttackerLevel;
            log.attackerChallengeSectionType = (ChallengeSectionType)macro.Group;
            log.attackTime = macro.AttackTime;
            log.bRead = macro.IsRead;
            log.bHasReplay = macro.HasOpData;

            log.report = new ChallengeReport();
            FillChallengeReportByMacro(log.report, macro.Report);
            log.report.Fame_atk_win = macro.Fame_atk_win;
            log.report.Fame_atk_lose = macro.Fame_atk_lose;
            log.report.Fame_def_win = macro.Fame_def_win;
            log.report.Fame_def_lost = macro.Fame_def_lost;
            log.report.Defender_Fame = macro.DefFame;
            log.report.bRead = macro.IsRead;

            log.equipmentInfo = null;
            if (macro.HeroEquipment != null)
            {
                log.equipmentInfo = new EquipmentInfo();
                FillEquipmentInfoByMacro(log.equipmentInfo, macro.HeroEquipment);
            }

            // Same unread handling as in the refresh, so an unread push raises the counters at
            // once.
            if (log.bRead == false)
            {
                ViewBattleLog.AddChallengeLogCount(log.battleId);
                ViewEnemyRaid.newChallengeLog++;
                if (log.report.bVictory == false)
                {
                    map.achievementData.MpDefendSucess++;
                    AchievementManager.Instance.TriggerAchievement(TriggerType.DefendSuccessfully, map.achievementData.MpDefendSucess, "Multiplayer", true);
                }
            }
        }
    }

    /// <summary>
    /// Copies a report macro into a fresh report. dropedTroopInfo is replaced only when the macro
    /// has a list, otherwise it stays as the new report was constructed.
    /// </summary>
    private void FillBattleReportByMacro(BattleReport battleReport, BattleReportMacro macro)
    {
        battleReport.bVictory = macro.BVictory;
        // Converts the fraction back to a whole percent, so 0.456 becomes 45.6 and Convert.ToInt32
        // rounds that to 46.
        battleReport.damageExtent = Convert.ToInt32(macro.DamagePercentage * 100);
        battleReport.gold = macro.LootGold;
        battleReport.energy = macro.LootEnergy;
        battleReport.heroGetExp = macro.HeroGetExp;

        battleReport.starNum = macro.Star;

        if (macro.DropedTroopInfoList != null)
        {
            battleReport.dropedTroopInfo = new List<DropedTroopInfo>(macro.DropedTroopInfoList.Length);
            for (int i = 0; i < macro.DropedTroopInfoList.Length; i++)
            {
                battleReport.dropedTroopInfo.Add(new DropedTroopInfo(macro.DropedTroopInfoList[i].Type,
                                                                     macro.DropedTroopInfoList[i].Number,
                                                                     macro.DropedTroopInfoList[i].Level));
            }
        }

        battleReport.dropedHeroInfo = null;
        // A dropped hero with type 0 or below is treated as absent and leaves the field null.
        if (macro.DropedHeroInfo != null && macro.DropedHeroInfo.Type > 0)
        {
            battleReport.dropedHeroInfo = new DropedHeroInfo();
            battleReport.dropedHeroInfo.type = macro.DropedHeroInfo.Type;
            battleReport.dropedHeroInfo.lv = macro.DropedHeroInfo.Level;
            battleReport.dropedHeroInfo.exp = macro.DropedHeroInfo.Exp;
            battleReport.dropedHeroInfo.life = macro.DropedHeroInfo.Life;
            battleReport.dropedHeroInfo.skillInfos = macro.DropedHeroInfo.HeroSkillArray;
            battleReport.dropedHeroInfo.slotInfos = macro.DropedHeroInfo.HeroSlotList;
        }

        battleReport.isDropAllianceTroop = macro.IsDropAllianceTroop;
    }

    /// <summary>
    /// Challenge counterpart that copies only victory, damage, drops and the alliance flag; fame is
    /// set by the callers from the log macro.
    /// </summary>
    private void FillChallengeReportByMacro(ChallengeReport challengeReport, ChallengeReportMacro macro)
    {
        challengeReport.bVictory = macro.BVictory;
        challengeReport.damageExtent = Convert.ToInt32(macro.DamagePercentage * 100);

        if (macro.DropedTroopInfoList != null)
        {
            challengeReport.dropedTroopInfo = new List<DropedTroopInfo>(macro.DropedTroopInfoList.Length);
            for (int i = 0; i < macro.DropedTroopInfoList.Length; i++)
            {
                challengeReport.dropedTroopInfo.Add(new DropedTroopInfo(macro.DropedTroopInfoList[i].Type,
                                                                     macro.DropedTroopInfoList[i].Number,
                                                                     macro.DropedTroopInfoList[i].Level));
            }
        }

        challengeReport.dropedHeroInfo = null;
        if (macro.DropedHeroInfo != null && macro.DropedHeroInfo.Type > 0)
        {
            challengeReport.dropedHeroInfo = new DropedHeroInfo();
            challengeReport.dropedHeroInfo.type = macro.DropedHeroInfo.Type;
            challengeReport.dropedHeroInfo.lv = macro.DropedHeroInfo.Level;
            challengeReport.dropedHeroInfo.exp = macro.DropedHeroInfo.Exp;
            challengeReport.dropedHeroInfo.life = macro.DropedHeroInfo.Life;
            challengeReport.dropedHeroInfo.skillInfos = macro.DropedHeroInfo.HeroSkillArray;
            challengeReport.dropedHeroInfo.slotInfos = macro.DropedHeroInfo.HeroSlotList;
        }

        challengeReport.isDropAllianceTroop = macro.IsDropAllianceTroop;
    }

    /// <summary>
    /// Fills the equipment from its name first and then applies the macro's property list, so the
    /// listed properties are the last values written.
    /// </summary>
    private void FillEquipmentInfoByMacro(EquipmentInfo info, RecordEquipmentInfoMacro macro)
    {
        info.EquipId = macro.EquipId;
        info.EquipName = macro.EquipName;
        info.FillByName(macro.EquipName);
        info.FillPropertyByMarcoArray(macro.PropertyList);
    }

    /// <summary>
    /// Stores the replay data, then looks for the log whose battleId equals msg.Uid to supply the
    /// equipment and dropped hero slots used in playback. Which list is searched depends on the
    /// flag set by the request.
    /// </summary>
    public void OnResiveBattleReplay(GcBattleReplay msg)
    {
        _battleOpInfo = msg.OpData;
        _battleOpEquipmentInfo = null;
        _battleOpHeroSlotInfos = null;

        if (bIsChallengeBattle == true)
        {
            if (_battleReportLogs != null)
            {
                foreach (ChallengeReportLog log in _challengeReportLogs)
                {
                    // First match wins. With no match, both extras stay null and the replay still
                    // has its op data.
                    if (log.battleId == msg.Uid)
                    {
                        _battleOpEquipmentInfo = log.equipmentInfo;
                        if (log.report.dropedHeroInfo != null)
                        {
                            _battleOpHeroSlotInfos = log.report.dropedHeroInfo.slotInfos;
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            if (_battleReportLogs != null)
            {
                foreach (BattleReportLog log in _battleReportLogs)
                {
                    if (log.battleId == msg.Uid)
                    {
                        _battleOpEquipmentInfo = log.equipmentInfo;
                        if (log.report.dropedHeroInfo != null)
                        {
                            _battleOpHeroSlotInfos = log.report.dropedHeroInfo.slotInfos;
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Challenge replies always search the challenge logs, whatever the flag holds.
    /// </summary>
    public void OnResiveChallengeReplay(GcChallengeReplay msg)
    {
        _battleOpInfo = msg.OpData;
        _battleOpEquipmentInfo = null;
        _battleOpHeroSlotInfos = null;

        if (_challengeReportLogs != null)
        {
            foreach (ChallengeReportLog log in _challengeReportLogs)
            {
                if (log.battleId == msg.Uid)
                {
                    _battleOpEquipmentInfo = log.equipmentInfo;
                    if (log.report.dropedHeroInfo != null)
                    {
                        _battleOpHeroSlotInfos = log.report.dropedHeroInfo.slotInfos;
                    }
                    break;
                }
            }
        }
    }

    public void OnResiveGetEquipment(GcGetEquipment msg)
    {
    }

    /// <summary>
    /// A null or empty reply leaves an empty list.
    /// </summary>
    public void OnResiveFindPlayerInfos(GcFindPlayerInfos msg)
    {
        _playerInfoList.Clear();
        if (msg.PlayerInfoList != null && msg.PlayerInfoList.Length > 0)
        {
            foreach (Message.PlayerInfoMacro playerMacro in msg.PlayerInfoList)
            {
                _playerInfoList.Add(playerMacro);
            }
        }
    }

    /// <summary>
    /// Builds a new details object from the reply, which is what OnViewPlayer later tests for. The
    /// alliance fields are overwritten too, so they now describe the viewed player.
    /// </summary>
    public void OnResivePlayerDetails(GcGetPlayerDetails msg)
    {
        _playerDetails = new MapDataCollection();

        _playerDetails.ReadFromNetMessage(msg);

        _tmpAllianceIcon = msg.AllianceIconType;
        _tmpAllianceName = msg.AllianceName;
        _tmpAllianceId = msg.AllianceId;
    }

    /// <summary>
    /// Routes each incoming network message by type to the matching handler. Bodies that are not
    /// net messages are ignored.
    /// </summary>
    private void OnResiveNetMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }
        AbstractNetMessage AbsMsg = msg.msgBody as AbstractNetMessage;
        if (AbsMsg == null)
        {
            return;
        }
        switch (AbsMsg.Type)
        {
            case MessageType.GC_ATTACK_TARGET_INFO:
                OnResiveAttackTargetInfo(AbsMsg as GcAttackTargetInfo);
                break;
            case MessageType.GC_CHALLENGE_TARGET_INFO:
                OnResiveAttackTargetInfo(AbsMsg as GcChallengeTargetInfo);
                break;
            case MessageType.GC_REVENGE_RESULT:
                GcRevengeResult revMsg = AbsMsg as GcRevengeResult;
                if (revMsg != null)
                {
                    // Result codes 1 to 4 each show a red on-screen text for why the revenge could
                    // not start; any other code shows nothing.
                    switch (revMsg.Result)
                    {
                        case 1:
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                        Localization.instance.Get("REVENGE_PLAYER_UNDER_ATK"),
                                                                        LeTextAnimatorManager.Red,
                                                                        false);
                            break;
                        case 2:
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                        Localization.instance.Get("REVENGE_PLAYER_ONLINE"),
                                                                        LeTextAnimatorManager.Red,
                                                                        false);
                            break;
                        case 3:
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                        Localization.instance.Get("REVENGE_SHIELD_PROTECTED"),
                                                                        LeTextAnimatorManager.Red,
                                                                        false);
                            break;
                        case 4:
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                        Localization.instance.Get("REVENGE_ALREADY"),
                                                                        LeTextAnimatorManager.Red,
                                                                        false);
                            break;
                        default:
                            break;
                    }
                }
                // The wait on the revenge request ends for every result code, including ones
                // without a message.
                MsgTools.Instance.StopWaite();
                break;
            case MessageType.GC_REFRESH_BATTLE_REPORT_LOG:
                OnResiveBattleReports(AbsMsg as GcRefreshBattleReportLog);
                break;
            case MessageType.GC_NEW_BATTLE_REPORT:
                OnResiveBattleReport(AbsMsg as GcNewBattleReport);
                break;
            case MessageType.GC_BATTLE_REPLAY:
                OnResiveBattleReplay(AbsMsg as GcBattleReplay);
                break;
            case MessageType.GC_CHALLENGE_REPLAY:
                OnResiveChallengeReplay(AbsMsg as GcChallengeReplay);
                break;
            case MessageType.GC_GET_EQUIPMENT:
                OnResiveGetEquipment(AbsMsg as GcGetEquipment);
                break;
            case MessageType.GC_REPORT_BATTLE_SUC:
                {
                    // The local battle record written by CheckBattleEndAchievement is cleared and
                    // saved to disk once the server has answered, whether or not the result was
                    // accepted.
                    LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
                    if (map.lastBattleLogData.BattleId >= 0)
                    {
                        map.lastBattleLogData.BattleId = -1;
                        map.lastBattleLogData.LastBattleDefenderId = -1;
                        RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
                        RMS.Instance.SaveToDisk();
                    }

                    GcReportBattleSuc msgSuc = AbsMsg as GcReportBattleSuc;

                    // On success the stored callback gets 1. Without a callback nothing more
                    // happens, which matches the loading animation having been started only when a
                    // callback existed.
                    if (msgSuc != null && msgSuc.Result == true)
                    {
                        if (_sendReportDel != null)
						{
                            LoadManager.Instance.StopLoadingAnim();
							_sendReportDel(1);
						}
                    }
                    else
                    {
                        // A rejected or unreadable reply stops the loading animation and returns
                        // home.
                        LoadManager.Instance.StopLoadingAnim();

                        Level.OnBackHome(false);
                    }

					Debug.LogWarning("MessageType.GC_REPORT_BATTLE_SUC");
                }
                break;
            case MessageType.GC_REPORT_CHALLENGE_SUC:
                {
                    // Same handling for the challenge report, using the challenge fields of the
                    // local record.
                    LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
                    if (map.lastBattleLogData.ChallengeBattleId >= 0)
                    {
                        map.lastBattleLogData.ChallengeBattleId = -1;
                        map.lastBattleLogData.ChallengeLastBattleDefenderId = -1;
                        RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
                        RMS.Instance.SaveToDisk();
                    }

                    GcReportChallengeSuc msgSuc = AbsMsg as GcReportChallengeSuc;

                    if (msgSuc != null && msgSuc.Result == true)
                    {
                        if (_sendReportDel != null)
						{
                            LoadManager.Instance.StopLoadingAnim();
							_sendReportDel(1);
						}
                    }
                    else
                    {
                        LoadManager.Instance.StopLoadingAnim();

                        Level.OnBackHome(false);
                    }

					Debug.LogWarning("MessageType.GC_REPORT_CHALLENGE_SUC");
                }
                break;
            case MessageType.GC_FIND_PLAYER_INFOS:
                OnResiveFindPlayerInfos(AbsMsg as GcFindPlayerInfos);
                break;
            case MessageType.GC_GET_PLAYER_DETAILS:
                OnResivePlayerDetails(AbsMsg as GcGetPlayerDetails);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Handles request errors reported by the network layer. Only the search request and the player
    /// details request are acted on.
    /// </summary>
    private void OnResiveGUIMsg(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }
        MsgUIOperationResult uiMsg = msg as MsgUIOperationResult;
        if (uiMsg != null && uiMsg.msgType == MsgUIDefine.onNetOperationResult)
        {
            switch (uiMsg.cgMsgId)
            {
                // The wait ends for every result. Only a non-zero error code refunds the search
                // gold and shows a message.
                case MessageType.CG_MARCH_ATTACK_TARGET_BY_ID:
                    MsgTools.Instance.StopWaite();
                    if (uiMsg.errorCode != 0)
                    {
                        // Refunds at most once because the flag is cleared here, and OnStartAttack
                        // then finds nothing left to refund.
                        if (_bCostAttack == true)
                        {
                            Level.Instance.PlayerRole.ResourceManager.AddGold(GetMatchCost());
                            _bCostAttack = false;
                        }
                        switch (uiMsg.errorCode)
                        {
                            case MessageErrorDefine.GoldNotEnough:
                                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                        Localization.instance.Get("REMINDER_MORE_GOLD"),
                                                                        LeTextAnimatorManager.Red,
                                                                        false);
                                break;
                            default:
                                MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE"),
                                                                                        Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"),
                                                                                        Localization.instance.Get("OKAY"),
                                                                                        string.Empty,
                                                                                        OnBackHome);

                                break;
                        }
                    }
                    break;
                // A details failure shows the not-found box without a callback, so the player
                // stays where they are.
                case MessageType.CG_GET_PLAYER_DETAILS:
                    MsgTools.Instance.StopWaite();
                    if (uiMsg.errorCode != 0)
                    {
                        MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE"), Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"), Localization.instance.Get("OKAY"), string.Empty);
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Result 0 is success. Each failure path refunds any pending search gold before showing its
    /// message.
    /// </summary>
    private void OnStartAttack(int result)
    {
        bool bSuc = (result == 0);

        LoadManager.Instance.StopLoadingAnim();

        if (!bSuc)
        {
            if (_bCostAttack == true)
            {
                Level.Instance.PlayerRole.ResourceManager.AddGold(GetMatchCost());
                _bCostAttack = false;
            }
            OnBackHome(0);
            DebugLog.LogWarning("attack player failed, plz check network!!!");
            return;
        }

        // Success alone is not enough: the target reply must also have set a positive defender
        // uid.
        if (_defenderUid <= 0)
        {
            if (_bCostAttack == true)
            {
                Level.Instance.PlayerRole.ResourceManager.AddGold(GetMatchCost());
                _bCostAttack = false;
            }
            //the target not found.
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE"), Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"), Localization.instance.Get("OKAY"), string.Empty, OnBackHome);
            return;
        }

        // Switches on PvP so AddDamage starts counting, and selects loot mode before the level
        // switches to the attack.
        LevelStageConfig.Pvp = true;
        LevelStageConfig.pvpMode = LevelStageConfig.PvpMode.Loot;
        Level.OnAttack();
    }

    /// <summary>
    /// Challenge form with no refund logic; it selects challenge mode before Level.OnAttack.
    /// </summary>
    private void OnStartChallengeAttack(int result)
    {
        bool bSuc = (result == 0);
        LoadManager.Instance.StopLoadingAnim();

        if (!bSuc)
        {
            OnBackHome(0);
            DebugLog.LogWarning("attack player failed, plz check network!!!");
            return;
        }

        if (_defenderUid <= 0)
        {
            //the target not found.
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE"), Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"), Localization.instance.Get("OKAY"), string.Empty, OnBackHome);
            return;
        }

        LevelStageConfig.Pvp = true;
        LevelStageConfig.pvpMode = LevelStageConfig.PvpMode.Challenge;
        Level.OnAttack();
    }

    /// <summary>
    /// Result 0 is success. A failure only logs a warning and leaves the loading animation as it
    /// is. A success without details stops the animation and shows the not-found box.
    /// </summary>
    public void OnViewPlayer(int result)
    {
        bool bSuc = (result == 0);
        if (!bSuc)
        {
            DebugLog.LogWarning("view player failed, plz check network!!!");
            return;
        }
        if (_playerDetails == null)
        {
            LoadManager.Instance.StopLoadingAnim();
            //the target not found.
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_TITLE"), Localization.instance.Get("HINT_SERVER_MESSAGE_NOT_FIND_MATCH_CONTENT"), Localization.instance.Get("OKAY"), string.Empty);
            return;
        }

        LevelStageConfig.Pvp = true;
        Level.OnViewPlayer();
    }

    /// <summary>
    /// Playback starts only after a successful reply that actually filled _battleOpInfo.
    /// </summary>
    public void OnReplay(int result)
    {
        bool bSuc = (result == 0);
        if (!bSuc)
        {
            DebugLog.LogWarning("view player failed, plz check network!!!");
            return;
        }
        if (_battleOpInfo == null)
        {
            DebugLog.LogWarning("Can not find Replay!!!");
            return;
        }
        Level.OnReplay();
    }


    /// <summary>
    /// The index argument is not read; the signature matches the message box callback. Returns home
    /// only when the scene is in attack mode.
    /// </summary>
    private void OnBackHome(int idx)
    {
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
            Level.OnBackHome(false);
    }

    /// <summary>
    /// Records the battle in local data before the report is acknowledged, then updates the win,
    /// loot and base-destroyed achievement counters. BattleWin is triggered with the current count
    /// even after a loss.
    /// </summary>
    void CheckBattleEndAchievement(BattleReport battleReport, short battleId, long defenderUid)
    {
        LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
        // This stored record is what the report success handler clears.
        map.FillRecordBattleLogData(battleId, battleReport, defenderUid);

        if (battleReport.bVictory == true)
        {
            map.achievementData.MpBattleWin++;
        }
        AchievementManager.Instance.TriggerAchievement(TriggerType.BattleWin, map.achievementData.MpBattleWin, "Multiplayer", false);

        // Loot totals include the bonus amounts, truncated to whole numbers.
        map.achievementData.LootTotalGold += (battleReport.gold + (int)battleReport.LootGoldBonus);
        map.achievementData.LootTotalEnergy += (battleReport.energy + (int)battleReport.LootEnergyBonus);
        AchievementManager.Instance.TriggerAchievement(TriggerType.Loot, map.achievementData.LootTotalGold, "Gold", false);
        AchievementManager.Instance.TriggerAchievement(TriggerType.Loot, map.achievementData.LootTotalEnergy, "Energy", false);

        if (Level.Instance.PlayerRole.Troops != null)
        {
            // Counts at most one base destruction per battle, however many main buildings the
            // destroyed list holds.
            foreach (var type in Level.Instance.PlayerRole.Troops.GetDestroyedBuildings())
            {
                if (type == BuildingType.Main)
                {
                    map.achievementData.BringDownBase++;
                    AchievementManager.Instance.TriggerAchievement(TriggerType.BringDown, map.achievementData.BringDownBase, BuildingType.Main.ToString(), false);
                    break;
                }
            }
        }

        // The updated data is saved to disk only while in attack mode; otherwise the changes stay
        // in memory.
        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
            RMS.Instance.SaveToDisk();
        }
    }

    /// <summary>
    /// Challenge counterpart: it stores a challenge battle record and adds the report's
    /// Fame_atk_win to WinFame on victory instead of counting loot.
    /// </summary>
    void CheckBattleEndAchievement(ChallengeReport battleReport, short battleId, long defenderUid)
    {
        LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
        map.FillRecordChallengeBattleLogData(battleId, battleReport, defenderUid);

        if (battleReport.bVictory == true)
        {
            map.achievementData.MpBattleWin++;
        }
        AchievementManager.Instance.TriggerAchievement(TriggerType.BattleWin, map.achievementData.MpBattleWin, "Multiplayer", false);

        if (battleReport.bVictory == true)
        {
            map.achievementData.WinFame += battleReport.Fame_atk_win;
        }

        if (Level.Instance.PlayerRole.Troops != null)
        {
            foreach (var type in Level.Instance.PlayerRole.Troops.GetDestroyedBuildings())
            {
                if (type == BuildingType.Main)
                {
                    map.achievementData.BringDownBase++;
                    AchievementManager.Instance.TriggerAchievement(TriggerType.BringDown, map.achievementData.BringDownBase, BuildingType.Main.ToString(), false);
                    break;
                }
            }
        }

        if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
        {
            RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
            RMS.Instance.SaveToDisk();
        }
    }

	/// <summary>
	/// Success callback from the most recent report send. It is replaced on each send, including by
	/// null, and is invoked by the success reply handlers.
	/// </summary>
	MsgTools.DelOnMsgResponse _sendReportDel = null;

}
