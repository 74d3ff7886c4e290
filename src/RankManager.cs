/*
 * Keeps a lazily created single shared instance that caches three leaderboards (player, clan and
 * activity), along with the local player's own entry for each. The leaderboards are filled from
 * server replies. Init must run first: it registers OnMessage with the network listener and builds
 * one RankPage per RankType. Each SendQuery method does one of two things. If forced, or if its
 * cached list is empty, it sends a request. Otherwise it raises the UI refresh straight from the
 * cache. OnMessage replaces the matching list, moves that board's RankPage, may update the
 * player's challenge section, and then raises the same refresh. Static helpers turn challenge
 * sections into names and fame ranges, and compute the time left until
 * CurrentChallengeEndDataInSeconds.
 */
using System;
using System.Collections.Generic;
using Message;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

class RankManager
{
    /// <summary>
    /// Only the clan list is capped by this in OnMessage; player and activity replies are stored in
    /// full.
    /// </summary>
    private const int MaxRankItemCount = 100; // 排名列表显示的最大数量

    /// <summary>
    /// Volatile together with the double-checked lock in Instance, so only one instance is created
    /// even if several threads ask at once.
    /// </summary>
    private static volatile RankManager _instance;
    private static readonly object Lock = new object();
	
    /// <summary>
    /// One entry per RankType, indexed by the enum's int value; it stays null until Init runs.
    /// </summary>
    private RankPage[] _rankPages;
    public List<PlayerRankingsMacro> PlayerRankings = new List<PlayerRankingsMacro>();
    public List<AllianceRankingsMacro> ClanRankings = new List<AllianceRankingsMacro>();
    public List<ActivityPlayerRankingsMacro> ActivityPlayerRankings = new List<ActivityPlayerRankingsMacro>();

    public PlayerRankingsMacro MyPlayerRank;
    public AllianceRankingsMacro MyClanRank;
    public ActivityPlayerRankingsMacro MyActivityRank;

    private bool _isInited = false;

    public enum RankType
    {
        RankTypePlayer,
        RankTypeClan,
        RankTypeActivity,
    }

    public enum ACTIVITY_TYPE
    {
        NONE = 0,
        DONATE = 3,
        HERO_DAMAGE = 4,
        TROOP_DAMAGE = 5,
        TOTAL_DAMAGE = 6,
        GOLD_ROB = 7,
        MANA_ROB = 8,
        TOTAL_RESOURCE_ROB = 9,
        SOUL_GET = 10
    }

    /// <summary>
    /// Page position of one leaderboard. CurPage is 1-based and is derived from the rank of the
    /// first entry in the latest reply; MaxPage is the page count the server sent.
    /// </summary>
    public class RankPage
    {
        private const int MAX_ITEM_PER_PAGE = 20;

        public int CurPage = 0;
        public int MaxPage = 0;

        public RankPage()
        {
        }

        public void SetPage(int itemIdx, int maxPage)
        {
            MaxPage = maxPage;
            CurPage = GetPageByItemIdx(itemIdx);
        }

        /// <summary>
        /// Maps a 1-based rank to a 1-based page of 20. For example, rank 1 and rank 20 give page
        /// 1, rank 21 gives 2, and rank 45 gives (44/20)+1 = 3. Rank 0 gives 1, because -1/20
        /// truncates to 0.
        /// </summary>
        public static int GetPageByItemIdx(int idx)
        {
            return (idx - 1) / MAX_ITEM_PER_PAGE + 1;
        }
    }

    private RankManager() { }

    public static RankManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new RankManager();
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Requires Init to have built _rankPages; the enum value is used directly as the array index.
    /// </summary>
    public RankPage GetRankPageByType(RankType type)
    {
        DebugLog.Assert(_rankPages != null);
        return _rankPages[(int)type];
    }

    public void Init()
    {
        MsgCenter.NetworkCenter.AddListener(new OnMsgDelegate(OnMessage), MsgInternalDefine.Network);
        _isInited = true;
        if (_rankPages == null)
        {
            // Sized from the enum's member count, so a new RankType member gets its own page
            // without further changes here.
            _rankPages = new RankPage[Enum.GetValues(typeof(RankType)).Length];
            for (int i = _rankPages.Length - 1; i >= 0; --i)
            {
                _rankPages[i] = new RankPage();
            }
        }
    }

    /// <summary>
    /// 查询玩家排行榜
    /// </summary>
    /// <param name="force">调用方是否强制需要向服务器重新请求</param>
    public void SendQueryRankPlayer(bool force, int page = 0)
    {
        // An empty reply leaves the list empty, so the next non-forced call asks the server again
        // instead of showing the empty cache.
        if (force || PlayerRankings.Count == 0)
        {
            CgGetPlayerRankings msg = new CgGetPlayerRankings(MapDataCollection.PlayerId, page);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
        else
        {
            UIRankMsg.SendUIRankMsg(MsgUIRankDefine.RankPlayerRefresh);
        }
    }

    /// <summary>
    /// 查询活动排行榜
    /// </summary>
    /// <param name="force">调用方是否强制需要向服务器重新请求</param>
    public void SendQueryRankActivity(bool force, int page = 0)
    {
        if (force || ActivityPlayerRankings.Count == 0)
        {
            CgGetActivityPlayerRankings msg = new CgGetActivityPlayerRankings(MapDataCollection.PlayerId, page);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
        else
        {
            UIRankMsg.SendUIRankMsg(MsgUIRankDefine.RankActivityRefresh);
        }
    }

    /// <summary>
    /// 查询部落排行榜
    /// </summary>
    /// <param name="force">调用方是否强制需要向服务器重新请求</param>
    public void SendQueryRankClan(bool force, int page = 0)
    {
        // This query runs Init itself, so the listener and the pages exist before its reply is
        // handled.
        Init();
        if (force || ClanRankings.Count == 0)
        {
            CgGetAllianceRankings msg = new CgGetAllianceRankings(MapDataCollection.PlayerId, page);
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
        else
        {
            UIRankMsg.SendUIRankMsg(MsgUIRankDefine.RankClanRefresh);
        }
    }

    // 排行榜消息处理
    private void OnMessage(MsgBase msg)
    {
        if (this == null)
        {
            return;
        }
        AbstractNetMessage netMsg = msg.msgBody as AbstractNetMessage;
        if (netMsg == null)
        {
            return;
        }
        // 个人排行榜
        if (netMsg.Type == MessageType.GC_PLAYER_RANKINGS)
        {
            // The old entries are dropped before the new ones are read, so an empty reply leaves
            // the board empty.
            PlayerRankings.Clear();
            GcPlayerRankings rankMessage = netMsg as GcPlayerRankings;
            MyPlayerRank = rankMessage.SelfInfo;
			
			// A section of 0 leaves the player role's current challenge section unchanged; any
			// other value overwrites it.
			if (MyPlayerRank != null && MyPlayerRank.CurrentChallageSection != 0) {
				Level.Instance.PlayerRole.PlayerChallengeSectionType = (ChallengeSectionType)MyPlayerRank.CurrentChallageSection;
			}
			
            if (rankMessage.Rankings != null && rankMessage.Rankings.Length > 0)
            {
                foreach (PlayerRankingsMacro rankInfo in rankMessage.Rankings)
                {
                    PlayerRankings.Add(rankInfo);
                }
                // The page comes from the first entry's rank. For example, a reply that starts at
                // rank 41 sets CurPage to 3, with MaxPage taken from PageNum.
                GetRankPageByType(RankType.RankTypePlayer).SetPage(rankMessage.Rankings[0].Ranking, rankMessage.PageNum);
            }
            else
            {
                Debug.LogWarning("Empty rank!");
            }
            // Raised even for an empty reply, so the UI redraws from the cleared list; the page
            // position keeps its previous value.
            UIRankMsg.SendUIRankMsg(MsgUIRankDefine.RankPlayerRefresh);
        }// 部落排行榜
        else if (netMsg.Type == MessageType.GC_ALLIANCE_RANKINGS)
        {
            ClanRankings.Clear();
            GcAllianceRankings rankMessage = netMsg as GcAllianceRankings;
            MyClanRank = rankMessage.SelfInfo;
            if (rankMessage.Rankings != null && rankMessage.Rankings.Length > 0)
            {
                foreach (AllianceRankingsMacro rankInfo in rankMessage.Rankings)
                {
                    // Entries past the 100th are dropped, so ClanRankings never holds more than
                    // MaxRankItemCount.
                    if (ClanRankings.Count >= MaxRankItemCount) break;
                    ClanRankings.Add(rankInfo);
                }
                GetRankPageByType(RankType.RankTypeClan).SetPage(rankMessage.Rankings[0].Ranking, rankMessage.PageNum);
            }
            UIRankMsg.SendUIRankMsg(MsgUIRankDefine.RankClanRefresh);
        }//活动排行榜
        else if (netMsg.Type == MessageType.GC_ACTIVITY_PLAYER_RANKINGS)
        {
            Debug.Log("GC_ACTIVITY_PLAYER_RANKINGS:" + netMsg);
            ActivityPlayerRankings.Clear();
            GcActivityPlayerRankings rankMessage = netMsg as GcActivityPlayerRankings;
            MyActivityRank = rankMessage.SelfInfo;
			
			if (MyActivityRank != null && MyActivityRank.CurrentChallageSection != 0) {
				Level.Instance.PlayerRole.PlayerChallengeSectionType = (ChallengeSectionType)MyActivityRank.CurrentChallageSection;
			}
			
            if (rankMessage.Rankings != null && rankMessage.Rankings.Length > 0)
            {
                foreach (ActivityPlayerRankingsMacro rankInfo in rankMessage.Rankings)
                {
                    ActivityPlayerRankings.Add(rankInfo);
                }
                GetRankPageByType(RankType.RankTypeActivity).SetPage(rankMessage.Rankings[0].Ranking, rankMessage.PageNum);
            }
            UIRankMsg.SendUIRankMsg(MsgUIRankDefine.RankActivityRefresh);
        }
        else if(netMsg.Type == MessageType.GC_DYNAMIC_RANK_INFO)
        {
            // Stores which dynamic board the server reports; a type of 0 makes HasDynamicRank
            // false.
            var data = netMsg as GcDynamicRankInfo;
            this.CurrentDynamicRankType = data.RankType;
            this.DynamicRankTitle = data.RankName;
        }
        else if(netMsg.Type == MessageType.GC_CHALLENGE_RANK_INFO)
        {
            var data = netMsg as GcChallengeRankInfo;
            // Stored in the static field, so every caller of the static challenge helpers sees the
            // new end time.
            RankManager.CurrentChallengeEndDataInSeconds = data.OverTime;
        }
    }

    private int CurrentDynamicRankType = 0;

    public bool HasDynamicRank
    {
        get { return this.CurrentDynamicRankType != 0; }
    }

    public string DynamicRankTitle = null;

    /// <summary>
    /// End time in seconds, on the same scale as TimerManager.GetSecondFromTodayDateTime, which it
    /// is compared against.
    /// </summary>
    public static long CurrentChallengeEndDataInSeconds = 0;

    public static bool IsChallengeEnd
    {
        get
        {
            return GetChallengeEndTimeLeftInSeconds() <= 0;
        }
    }

    /// <summary>
    /// Clamps to zero. For example, with an end of 1000 and a current time of 1200, the raw result
    /// is -200 and 0 is returned, so IsChallengeEnd becomes true.
    /// </summary>
    public static long GetChallengeEndTimeLeftInSeconds()
    {
        var timeLeft = CurrentChallengeEndDataInSeconds - TimerManager.GetSecondFromTodayDateTime();
        if (timeLeft <= 0)
        {
            return 0;
        }

        return timeLeft;
    }

    public static string GetChallengeGroupNameBySection(ChallengeSectionType type)
    {
        // Builds the localization key from the upper-cased enum name; for example, Bronze_1 looks
        // up TITLE_BRONZE_1.
        return Localization.instance.Get("TITLE_" + type.ToString().ToUpper());
    }

    public static string GetChallengGroupSpriteNameBySection(ChallengeSectionType type)
    {
        // The sprite name is the enum member's name unchanged.
        return type.ToString(); 
    }

    public static bool IsMinChallengGroup(ChallengeSectionType type)
    {
        return type == ChallengeSectionType.Bronze_1;
    }

    public static bool IsMaxChallengGroup(ChallengeSectionType type)
    {
        return type == ChallengeSectionType.King;
    }

    /// <summary>
    /// x holds the section's fame floor and y its ceiling, both read from the section rule table
    /// keyed by the section.
    /// </summary>
    public Vector2  GetFameRangeByChallengeGroup(ChallengeSectionType type)
    {
        var property = CharacterDefineData.Instance.Manager.ChallengeSectionRulePropertyData.GetPropertyByKeyName(type);
        if (property == null)
        {
            Debug.LogError("CANT find define property of type:" + type);
        }
        return new Vector2((float)property.LimitFameFloor, (float)property.LimitFameCeiling);
    }

    public string GetFameRangeTextByChallengeGroup(ChallengeSectionType type)
    {
        var range = RankManager.Instance.GetFameRangeByChallengeGroup(type);
        // The top section, King, shows only its floor with a plus sign, such as "5000+". The
        // others show both bounds, such as "100-199".
        var name = IsMaxChallengGroup(type) ? string.Format("{0}+", range.x) : string.Format("{0}-{1}", range.x, range.y);
        return name;
    }


    /// <summary>
    /// Scans the rule list in order and returns the first section whose inclusive floor-to-ceiling
    /// range contains the fame, cast from that rule's OrderId. When no range matches, the result is
    /// Bronze_1.
    /// </summary>
    public static ChallengeSectionType GetGroupByFame(int fame)
    {
        ChallengeSectionType matchedSection = ChallengeSectionType.Bronze_1;
        var list = CharacterDefineData.Instance.Manager.ChallengeSectionRulePropertyData.ChallengeSectionRulePropertyList;
        foreach (ChallengeSectionRuleProperty property in list)
        {
            if (fame <= property.LimitFameCeiling && fame >= property.LimitFameFloor)
            {
                matchedSection = (ChallengeSectionType)property.OrderId;
                break;
            }
        }

        return matchedSection;
    }

    /// <summary>
    /// The soul bonus for a win, read from the same rule row that GetPropertyByChallengeGroup
    /// returns.
    /// </summary>
    public int GetRewardByChallengeGroup(ChallengeSectionType type)
    {
        var property = CharacterDefineData.Instance.Manager.ChallengeSectionRulePropertyData.GetPropertyByKeyName(type);
        return property.BonusSoulWin;
    }

    public ChallengeSectionRuleProperty GetPropertyByChallengeGroup(ChallengeSectionType type)
    {
        return CharacterDefineData.Instance.Manager.ChallengeSectionRulePropertyData.GetPropertyByKeyName(type);
    }
}
