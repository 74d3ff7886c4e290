using System;
using System.Collections.Generic;
using System.Text;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;

/// <summary>
/// Part of the server stand-in: what the live side of the game server keeps for each player and
/// sends at login — the notice board, the login streak and its reward, the activity bonuses, the
/// special activity, VIP, titles, achievements, timed boosts, time-limited quests, the player
/// and activity rankings and the arena season — and the claims and choices the client sends back.
/// </summary>
public class LiveOpsBook
{
    private class Record
    {
        public long LastLoginDay = -1;
        public int LoginDay;
        public bool LoginClaimed;
        public long SpecialClaimedDay = -1;
        public int CurrentTitle;
        public List<int> Titles = new List<int>();
        public List<int> ClaimedBonuses = new List<int>();
        public List<int> ReadNotices = new List<int>();
        public List<int> ReadActivityNotices = new List<int>();
        public Dictionary<int, TimeBuffMacro> TimeBuffs = new Dictionary<int, TimeBuffMacro>();
        public Dictionary<long, ActivityQuestMacro> ActivityQuests;
    }

    private const long DayMs = 24L * 3600 * 1000;
    private const int PageSize = 20;
    private const int ActivityRankId = 1;
    //连续登录第1到第7天（及以后）的钻石
    private static readonly int[] LoginCrystals = { 10, 20, 30, 40, 50, 60, 80 };
    private const int SpecialActivityCrystals = 20;

    private readonly Dictionary<long, Record> _records = new Dictionary<long, Record>();
    private readonly ICollection<PlayerVillage> _players;
    private readonly ClanBook _clans;
    //服务器的公告板：公告、活动公告、活动奖励
    private readonly NoticeMacro[] _notices;
    private readonly ActivityNoticeMacro[] _activityNotices;
    private readonly ActivityBonusMacro[] _bonuses;

    public LiveOpsBook(ICollection<PlayerVillage> players, ClanBook clans)
    {
        _players = players;
        _clans = clans;
        int start = (int)(GameService.Now() / 1000);
        int over = start + 7 * 24 * 3600;
        _notices = new NoticeMacro[] {
            new NoticeMacro(1, 1, "Welcome", "Welcome, chief", Zip("Build your village, train troops and join a clan."), false) };
        _activityNotices = new ActivityNoticeMacro[] {
            new ActivityNoticeMacro(1, 1, start, over, 1, "Fame week", "Fame week: climb the activity ranking",
                0, string.Empty, true, Zip("Win battles this week; the players with the most fame lead the activity ranking."), false) };
        _bonuses = new ActivityBonusMacro[] {
            new ActivityBonusMacro(1, "Opening gift", "A gift for the opening week: crystals and a title.",
                new ActivityBonusMacro.BonusLocal(50, 1, new ItemMacro[0]), over) };
    }

    private Record Of(PlayerVillage player)
    {
        Record record;
        if (!_records.TryGetValue(player.PlayerId, out record))
        {
            record = new Record();
            _records[player.PlayerId] = record;
        }
        return record;
    }

    public int TitleOf(PlayerVillage player)
    {
        return Of(player).CurrentTitle;
    }

    /// <summary>
    /// Keeps a boost bought, so that the next login sends it again while it lasts.
    /// </summary>
    public void KeepTimeBuff(PlayerVillage player, TimeBuffMacro buff)
    {
        Of(player).TimeBuffs[buff.TimeBuffType] = buff;
    }

    /// <summary>
    /// What the client waits for after its login, from what this player has kept.
    /// </summary>
    public void Login(PlayerVillage player, List<AbstractNetMessage> reply)
    {
        Record record = Of(player);
        long now = GameService.Now();
        long today = now / DayMs;
        // 昨天登录过就接着数，否则从第一天算；当天第一次登录，奖励没领，弹出来
        bool firstToday = record.LastLoginDay != today;
        if (firstToday)
        {
            record.LoginDay = record.LastLoginDay == today - 1 ? record.LoginDay + 1 : 1;
            record.LoginClaimed = false;
            record.LastLoginDay = today;
        }
        Dictionary<int, GcContinuousLogin.BonusLocal> bonusMap = new Dictionary<int, GcContinuousLogin.BonusLocal>();
        for (int day = 1; day <= LoginCrystals.Length; day++)
        {
            bonusMap[day] = new GcContinuousLogin.BonusLocal(LoginCrystals[day - 1], 0);
        }
        // 没有商店确认过购买：没有VIP
        reply.Add(new GcVipInfo(0, 0, 0, 0, 0));
        reply.Add(new GcTitleInfo(record.CurrentTitle, record.Titles.ToArray()));
        reply.Add(new GcContinuousLogin(bonusMap, record.LoginDay, record.LoginClaimed, firstToday && !record.LoginClaimed));
        reply.Add(new GcAllNoticeList(Array.ConvertAll(_notices, n => new NoticeMacro(n.Id, n.OrderWeight, n.ShortTitle, n.LongTitle,
            n.Content, record.ReadNotices.Contains(n.Id)))));
        reply.Add(new GcAllActivityNoticeList(Array.ConvertAll(_activityNotices, n => new ActivityNoticeMacro(n.Id, n.OrderWeight,
            n.ActivityStartTime, n.ActivityOverTime, n.Status, n.ShortTitle, n.LongTitle, n.JumpButtonType, n.JumpButtonUrl, n.Hot,
            n.Content, record.ReadActivityNotices.Contains(n.Id)))));
        reply.Add(new GcAllActivityBonusList(Array.FindAll(_bonuses, b => !record.ClaimedBonuses.Contains(b.Id) && b.OverTime > now / 1000)));
        reply.Add(new GcAllAdList(new AdMacro[] { new AdMacro((int)NoticeDataManager.NoticeAdTypeDefine.RankActivity,
            _activityNotices[0].ShortTitle, _activityNotices[0].LongTitle) }));
        reply.Add(new GcDynamicRankInfo(ActivityRankId, _activityNotices[0].ShortTitle));
        reply.Add(new GcChallengeRankInfo(SeasonEnd(now)));
        if (record.SpecialClaimedDay != today)
        {
            reply.Add(new GcUpdateSpecialActivity1((today + 1) * DayMs / 1000, firstToday, true,
                "Daily gift: " + SpecialActivityCrystals + " crystals, once a day."));
        }
        List<TimeBuffMacro> buffs = new List<TimeBuffMacro>();
        foreach (TimeBuffMacro buff in record.TimeBuffs.Values)
        {
            if (Array.Exists(buff.EffectorArray, e => e.EndTime > now))
            {
                buffs.Add(buff);
            }
        }
        reply.Add(new GcAllTimeBuffList(buffs.ToArray()));
        reply.Add(new GcAllActivityQuestList(new List<ActivityQuestMacro>(ActivityQuests(record, now).Values).ToArray()));
    }

    /// <summary>
    /// False when the message is not one of these.
    /// </summary>
    public bool Apply(PlayerVillage player, AbstractNetMessage message, List<AbstractNetMessage> reply)
    {
        Record record = Of(player);
        long now = GameService.Now();
        switch (message.Type)
        {
        case MessageType.CG_MARK_NOTICE_READ:
            record.ReadNotices.AddRange(((CgMarkNoticeRead)message).ReadArray ?? new int[0]);
            break;
        case MessageType.CG_MARK_ACTIVITY_NOTICE_READ:
            record.ReadActivityNotices.AddRange(((CgMarkActivityNoticeRead)message).ReadArray ?? new int[0]);
            break;
        case MessageType.CG_CLAIM_CONTINUOUS_LOGIN:
            {
                // 一天一次，第7天以后都按第7天
                bool claimed = !record.LoginClaimed && record.LastLoginDay == now / DayMs;
                if (claimed)
                {
                    record.LoginClaimed = true;
                    AddCrystal(player, LoginCrystals[Math.Min(record.LoginDay, LoginCrystals.Length) - 1], reply);
                }
                reply.Add(new GcClaimContinuousLoginResult(claimed));
            }
            break;
        case MessageType.CG_CLAIM_ACTIVITY_BONUS:
            {
                int id = ((CgClaimActivityBonus)message).Id;
                ActivityBonusMacro bonus = Array.Find(_bonuses, b => b.Id == id && b.OverTime > now / 1000);
                if (bonus == null || record.ClaimedBonuses.Contains(id))
                {
                    reply.Add(new GcClaimActivityBonusResult(id, false, 1));
                    break;
                }
                record.ClaimedBonuses.Add(id);
                AddCrystal(player, bonus.Bonus.Crystal, reply);
                if (bonus.Bonus.Title > 0 && !record.Titles.Contains(bonus.Bonus.Title))
                {
                    record.Titles.Add(bonus.Bonus.Title);
                    reply.Add(new GcTitleInfo(record.CurrentTitle, record.Titles.ToArray()));
                }
                reply.Add(new GcClaimActivityBonusResult(id, true, 0));
                reply.Add(new GcActivityBonusUpdatedList(new ActivityBonusMacro[0], new[] { id }));
            }
            break;
        case MessageType.CG_CLAIM_SPECIAL_ACTIVITY1:
            {
                bool claimed = record.SpecialClaimedDay != now / DayMs;
                if (claimed)
                {
                    record.SpecialClaimedDay = now / DayMs;
                    AddCrystal(player, SpecialActivityCrystals, reply);
                }
                reply.Add(new GcClaimSpecialActivity1Result(claimed));
            }
            break;
        case MessageType.CG_SET_CURRENT_TITLE:
            {
                // 只能选自己有的称号，0是不用称号
                int title = ((CgSetCurrentTitle)message).TitleId;
                bool set = title == 0 || record.Titles.Contains(title);
                if (set)
                {
                    record.CurrentTitle = title;
                }
                reply.Add(new GcSetCurrentTitleResult(set, record.CurrentTitle));
            }
            break;
        case MessageType.CG_ACHIEVEMENT_DATA:
            {
                CgAchievementData msg = (CgAchievementData)message;
                player.AchievementData = msg.AchievementData ?? player.AchievementData;
                foreach (KeyValuePair<int, int> progress in msg.CompleteNumMap ?? new Dictionary<int, int>())
                {
                    Achievement(player, progress.Key).CompleteNum = progress.Value;
                }
            }
            break;
        case MessageType.CG_ACHIEVEMENT_CHANGE:
            {
                // 2是领取：解锁了、没领过的才付表里的奖励，客户端自己已经加上了
                CgAchievementChange msg = (CgAchievementChange)message;
                AchievementMacro achievement = Achievement(player, msg.Uid);
                if (msg.ChangeType != 2)
                {
                    achievement.Unlocked = true;
                }
                else if (achievement.Unlocked && !achievement.Claimed)
                {
                    achievement.Claimed = true;
                    AchievementDefine define = GameService.Tables().AchievementDefineData.AchievementDefineList.Find(d => (int)d.Id == msg.Uid);
                    if (define != null)
                    {
                        Reward(player, define.RewardType1, define.RewardNum1);
                        Reward(player, define.RewardType2, define.RewardNum2);
                    }
                }
            }
            break;
        case MessageType.CG_UPDATE_ACTIVITY_QUEST:
            {
                // 客户端发来的时间是0：只拿它的进度，编号、时间和能不能领用自己的（完成了就能领）
                ActivityQuestMacro quest = ((CgUpdateActivityQuest)message).Quest;
                ActivityQuestMacro kept;
                if (quest != null && ActivityQuests(record, now).TryGetValue(quest.InstId, out kept))
                {
                    kept.Data = quest.Data;
                    kept.CanClaim = kept.CanClaim || quest.CanClaim;
                }
            }
            break;
        case MessageType.CG_CLAIM_ACTIVITY_QUEST:
            {
                // 完成了的才能领，奖励和普通任务一样进仓库和钻石
                long instId = ((CgClaimActivityQuest)message).InstId;
                ActivityQuestMacro quest;
                bool claimed = ActivityQuests(record, now).TryGetValue(instId, out quest) && quest.CanClaim && record.ActivityQuests.Remove(instId);
                ActivityQuestDefine define = claimed ? GameService.Tables().ActivityQuestDefineData.GetPropertyByKeyName(quest.QuestId) : null;
                if (define != null)
                {
                    AddToStorages(player, define.BonusGold, define.BonusEnergy, reply);
                    AddCrystal(player, define.BonusCrystal, reply);
                }
                reply.Add(new GcClaimActivityQuestResult(instId, claimed, claimed ? 0 : 1));
                if (claimed)
                {
                    reply.Add(new GcActivityQuestUpdatedList(new ActivityQuestMacro[0], new[] { instId }));
                }
            }
            break;
        case MessageType.CG_GET_PLAYER_RANKINGS:
            {
                List<PlayerVillage> ranked = Ranked();
                int page = Page(((CgGetPlayerRankings)message).PageNum, ranked.IndexOf(player), ranked.Count);
                List<PlayerRankingsMacro> rankings = new List<PlayerRankingsMacro>();
                PlayerRankingsMacro self = null;
                for (int i = 0; i < ranked.Count; i++)
                {
                    PlayerVillage other = ranked[i];
                    PlayerRankingsMacro ranking = new PlayerRankingsMacro(other.PlayerId, i + 1, i + 1, other.NickName, other.Level,
                        other.Fame, _clans.ClanNameOf(other.PlayerId), 0, other.ChallengeBattles == 0 ? 0f : (float)other.ChallengeWins / other.ChallengeBattles,
                        Of(other).CurrentTitle, 0);
                    if ((i / PageSize) + 1 == page)
                    {
                        rankings.Add(ranking);
                    }
                    if (other == player)
                    {
                        self = ranking;
                    }
                }
                reply.Add(new GcPlayerRankings(Pages(ranked.Count), rankings.ToArray(), self));
            }
            break;
        case MessageType.CG_GET_ACTIVITY_PLAYER_RANKINGS:
            {
                // 活动排行：这一周的功勋
                List<PlayerVillage> ranked = Ranked();
                int page = Page(((CgGetActivityPlayerRankings)message).PageNum, ranked.IndexOf(player), ranked.Count);
                List<ActivityPlayerRankingsMacro> rankings = new List<ActivityPlayerRankingsMacro>();
                ActivityPlayerRankingsMacro self = null;
                for (int i = 0; i < ranked.Count; i++)
                {
                    PlayerVillage other = ranked[i];
                    ActivityPlayerRankingsMacro ranking = new ActivityPlayerRankingsMacro(other.PlayerId, i + 1, i + 1, other.NickName,
                        other.Level, other.Fame.ToString(), _clans.ClanNameOf(other.PlayerId), 0, Of(other).CurrentTitle, 0);
                    if ((i / PageSize) + 1 == page)
                    {
                        rankings.Add(ranking);
                    }
                    if (other == player)
                    {
                        self = ranking;
                    }
                }
                reply.Add(new GcActivityPlayerRankings(ActivityRankId, Pages(ranked.Count), rankings.ToArray(), self));
            }
            break;
        default:
            return false;
        }
        return true;
    }

    private static void AddCrystal(PlayerVillage player, int crystal, List<AbstractNetMessage> reply)
    {
        if (crystal > 0)
        {
            player.RoleRecord.Crystal += crystal;
            reply.Add(new GcCrystalUpdated(0, player.RoleRecord.Crystal));
        }
    }

    /// <summary>
    /// Gold and energy into the storages, told to the client as the common quests' claim does.
    /// </summary>
    private static void AddToStorages(PlayerVillage player, int gold, int energy, List<AbstractNetMessage> reply)
    {
        RecordResourceProducingMacro goldStorage = Storage(player, 6);
        RecordResourceProducingMacro energyStorage = Storage(player, 7);
        if (goldStorage != null && energyStorage != null)
        {
            goldStorage.Gold += gold;
            energyStorage.Energy += energy;
            reply.Add(new GcResourceInfo(new[] { goldStorage, energyStorage }));
        }
    }

    private static RecordResourceProducingMacro Storage(PlayerVillage player, int storageType)
    {
        RecordBuildingInfoMacro storage = player.Buildings.Find(b => b.BuildingType == storageType);
        return storage == null ? null : player.ResourceProducing.Find(r => r.Uid == storage.Uid);
    }

    private static void Reward(PlayerVillage player, RewardType type, int number)
    {
        switch (type)
        {
        case RewardType.Gold:
            AddToStorages(player, number, 0, new List<AbstractNetMessage>());
            break;
        case RewardType.Mana:
            AddToStorages(player, 0, number, new List<AbstractNetMessage>());
            break;
        case RewardType.Crystal:
            player.RoleRecord.Crystal += number;
            break;
        case RewardType.Soul:
            player.BattleSoul += number;
            break;
        }
    }

    private static AchievementMacro Achievement(PlayerVillage player, int id)
    {
        AchievementMacro achievement = player.Achievements.Find(a => a.Uid == id);
        if (achievement == null)
        {
            achievement = new AchievementMacro(id, false, false, 0);
            player.Achievements.Add(achievement);
        }
        return achievement;
    }

    /// <summary>
    /// The time-limited quests the table turns on, given to a player at his first login and kept;
    /// PeriodTime is taken in hours from then.
    /// </summary>
    private static Dictionary<long, ActivityQuestMacro> ActivityQuests(Record record, long now)
    {
        if (record.ActivityQuests == null)
        {
            record.ActivityQuests = new Dictionary<long, ActivityQuestMacro>();
            int start = (int)(now / 1000);
            foreach (ActivityQuestDefine define in GameService.Tables().ActivityQuestDefineData.ActivityQuestDefineList)
            {
                if (define.Activation)
                {
                    record.ActivityQuests[define.Id] = new ActivityQuestMacro(define.Id, define.Id, false, null, start, start + define.PeriodTime * 3600);
                }
            }
        }
        List<long> over = new List<long>();
        foreach (ActivityQuestMacro quest in record.ActivityQuests.Values)
        {
            if (quest.OverTime <= now / 1000)
            {
                over.Add(quest.InstId);
            }
        }
        over.ForEach(id => record.ActivityQuests.Remove(id));
        return record.ActivityQuests;
    }

    /// <summary>
    /// Every player, most fame first.
    /// </summary>
    private List<PlayerVillage> Ranked()
    {
        List<PlayerVillage> ranked = new List<PlayerVillage>(_players);
        ranked.Sort((a, b) => a.Fame != b.Fame ? b.Fame.CompareTo(a.Fame) : a.PlayerId.CompareTo(b.PlayerId));
        return ranked;
    }

    /// <summary>
    /// The page asked for, 1 to the last; page 0 is the page the player stands on.
    /// </summary>
    public static int Page(int asked, int selfIndex, int count)
    {
        if (asked <= 0)
        {
            return selfIndex < 0 ? 1 : selfIndex / PageSize + 1;
        }
        return Math.Min(asked, Pages(count));
    }

    public static int Pages(int count)
    {
        return Math.Max(1, (count + PageSize - 1) / PageSize);
    }

    /// <summary>
    /// The arena season ends with the week: next Monday 00:00, in seconds.
    /// </summary>
    private static long SeasonEnd(long now)
    {
        DateTime today = DateTimeOffset.FromUnixTimeMilliseconds(now).UtcDateTime.Date;
        int days = ((int)DayOfWeek.Monday - (int)today.DayOfWeek + 7) % 7;
        return new DateTimeOffset(today.AddDays(days == 0 ? 7 : days), TimeSpan.Zero).ToUnixTimeSeconds();
    }

    private static byte[] Zip(string text)
    {
        return FillZipTool.ZipBytes(Encoding.UTF8.GetBytes(text), string.Empty);
    }
}
