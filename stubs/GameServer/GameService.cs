using System;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.DataParserHelper;
using AutoGenerate.Type;
using Message;

/// <summary>
/// The game server's side of /rttds_gameserver/process for the stand-in: applies each message of
/// a batch to the players kept in memory and returns the messages of the reply, in order.
/// Messages it has no answer for are accepted with nothing in reply.
/// </summary>
public class GameService
{
    public class Account
    {
        public string Password;
        public long Pgid;
    }

    private const long FirstPlayerId = 100001;

    /// <summary>
    /// Set: every login is answered WrongVersion (the client then offers the new version).
    /// </summary>
    public bool WrongVersion;

    private readonly Dictionary<string, PlayerVillage> _playerByPgId = new Dictionary<string, PlayerVillage>();
    private readonly Dictionary<long, PlayerVillage> _playerById = new Dictionary<long, PlayerVillage>();
    private readonly Dictionary<int, PlayerVillage> _playerBySession = new Dictionary<int, PlayerVillage>();
    private readonly HashSet<int> _kickedSessions = new HashSet<int>();
    private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
    //战斗：BattleId -> 录像，被攻击者 -> 战报
    private readonly Dictionary<int, byte[]> _replays = new Dictionary<int, byte[]>();
    private readonly Dictionary<long, List<BattleReportLogMacro>> _battleLogs = new Dictionary<long, List<BattleReportLogMacro>>();
    private readonly Dictionary<int, byte[]> _challengeReplays = new Dictionary<int, byte[]>();
    private readonly Dictionary<long, List<ChallengeReportLogMacro>> _challengeLogs = new Dictionary<long, List<ChallengeReportLogMacro>>();
    //战斗：BattleId -> 能掉的东西
    private readonly Dictionary<int, DropEntityMacro[]> _battleDrops = new Dictionary<int, DropEntityMacro[]>();
    private readonly ClanBook _clans;
    private readonly LiveOpsBook _liveOps;
    private readonly PlayerVillage _target;
    private long _nextPlayerId = FirstPlayerId;
    private int _nextSessionId = 1;
    private short _nextBattleId = 1;
    //竞技场：赢和输的荣誉（输的是负数），战魂
    private const short FameAtkWin = 10;
    private const short FameDefWin = 5;
    private const short FameAtkLose = -5;
    private const short FameDefLost = -10;
    private const int WinBattleSoul = 10;
    private const int LoseBattleSoul = 2;
    private readonly Random _random = new Random();

    public GameService()
    {
        _clans = new ClanBook(_playerById.Values);
        // 第二个玩家，给进攻用
        _target = NewPlayer("0", "Neighbour");
        _target.Level = 2;
        _liveOps = new LiveOpsBook(_playerById.Values, _clans);
    }

    public static long Now()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public Account FindAccount(string userName)
    {
        Account account;
        return userName != null && _accounts.TryGetValue(userName, out account) ? account : null;
    }

    public PlayerVillage FindPlayer(long playerId)
    {
        PlayerVillage player;
        return _playerById.TryGetValue(playerId, out player) ? player : null;
    }

    private PlayerVillage NewPlayer(string pgId, string nickName)
    {
        PlayerVillage player = new PlayerVillage(_nextPlayerId++, pgId, nickName);
        _playerByPgId[pgId] = player;
        _playerById[player.PlayerId] = player;
        return player;
    }

    public List<AbstractNetMessage> Process(int sessionId, List<AbstractNetMessage> messages)
    {
        List<AbstractNetMessage> reply = new List<AbstractNetMessage>();
        PlayerVillage player;
        _playerBySession.TryGetValue(sessionId, out player);
        if (_kickedSessions.Remove(sessionId))
        {
            // 同一个账号在别处登录了：这个会话只收到踢出，它发来的不再算数
            reply.Add(new GcKickOut(messages.Count > 0 ? messages[0].Type : (short)0));
            return reply;
        }
        foreach (AbstractNetMessage message in messages)
        {
            if (message is CgLoginByToken)
            {
                player = Login((CgLoginByToken)message, reply);
            }
            else if (player == null)
            {
                // 没登录：除了登录什么都不接
                reply.Add(new GcSimpleMessage(1, message.Type));
            }
            else
            {
                Apply(player, message, reply);
            }
        }
        if (player != null)
        {
            _clans.Deliver(player, reply);
        }
        return reply;
    }

    private PlayerVillage Login(CgLoginByToken msg, List<AbstractNetMessage> reply)
    {
        if (WrongVersion)
        {
            reply.Add(new GcLoginResult(false, (byte)GcLoginResultEnum.WrongVersion, string.Empty, 0, 0, false, string.Empty, new int[0], Now(), Now()));
            return null;
        }
        PlayerVillage player;
        // 新玩家：登录回2，客户端放上第一批障碍物，开始新手引导
        byte errorCode = 0;
        if (string.IsNullOrEmpty(msg.PgId) || !_playerByPgId.TryGetValue(msg.PgId, out player))
        {
            player = NewPlayer(msg.PgId ?? string.Empty, string.IsNullOrEmpty(msg.Name) ? "Player" : msg.Name);
            errorCode = 2;
        }
        // 之前的会话被踢出
        foreach (KeyValuePair<int, PlayerVillage> session in new List<KeyValuePair<int, PlayerVillage>>(_playerBySession))
        {
            if (session.Value == player)
            {
                _playerBySession.Remove(session.Key);
                _kickedSessions.Add(session.Key);
            }
        }
        int sessionId = _nextSessionId++;
        _playerBySession[sessionId] = player;
        long now = Now();
        // 绑定了账号的，回账号名
        string bound = null;
        foreach (KeyValuePair<string, Account> account in _accounts)
        {
            if (account.Value.Pgid.ToString() == player.PgId)
            {
                bound = account.Key;
            }
        }
        reply.Add(new GcLoginResult(true, errorCode, string.Empty, player.PlayerId, sessionId, bound != null, bound ?? string.Empty, new int[0], now, now));
        player.GrowSundries();
        reply.Add(player.ToAllInfo());
        player.SundryRefreshNum = 0;
        reply.Add(new GcAllQuestList(new List<QuestMacro>(player.Quests.Values).ToArray()));
        reply.Add(new GcItemList(player.ItemBagSlotCount, new ItemListMacro(player.Items.ToArray()), player.UntreatedItems.ToArray()));
        _clans.Login(player, reply);
        _liveOps.Login(player, reply);
        reply.Add(new GcGetEquipment(player.UntreatedEquips.ToArray()));
        return player;
    }

    private void Apply(PlayerVillage player, AbstractNetMessage message, List<AbstractNetMessage> reply)
    {
        RecordBuildingInfoMacro building;
        switch (message.Type)
        {
        case MessageType.CG_REQUEST_ALL_INFO:
            reply.Add(player.ToAllInfo());
            break;
        case MessageType.CG_ALL_INFO:
            {
                CgAllInfo msg = (CgAllInfo)message;
                player.RoleRecord = msg.RoleRecord ?? player.RoleRecord;
                // 荣誉是服务器算的（竞技场），客户端的记录里是旧的
                player.RoleRecord.PlayerFame = player.Fame;
                player.Buildings = new List<RecordBuildingInfoMacro>(msg.BuildingRecords ?? player.Buildings.ToArray());
                player.ResourceProducing = new List<RecordResourceProducingMacro>(msg.ResourceProducingRecords ?? player.ResourceProducing.ToArray());
                player.TroopProducing = msg.TroopProducingRecords ?? player.TroopProducing;
                player.TroopProduced = msg.TroopProducedRecords ?? player.TroopProduced;
                player.Sundries = new List<RecordSundryMacro>(msg.SundryRecord ?? player.Sundries.ToArray());
            }
            break;
        case MessageType.CG_CREATE_BUILDING:
            {
                // 建造的价钱在表里；工人小屋按已有的工人数收钻石，和客户端一样
                RecordBuildingInfoMacro record = ((CgCreateBuilding)message).BuildingRecord;
                BuildingDefines define = Tables().BuildingDefinesData.GetPropertyByKeyName((BuildingType)record.BuildingType);
                if (record.BuildingType == (byte)BuildingType.WorkerShack)
                {
                    int workers = 0;
                    player.Buildings.FindAll(b => b.BuildingType == record.BuildingType).ForEach(b => workers += b.Level);
                    List<WorkerShackProperty> shacks = Tables().WorkerShackPropertyData.WorkerShackPropertyList;
                    Pay(player, CostType.Crystal, Tables().WorkerShackPropertyData.GetPropertyByKeyName(Math.Min(workers + 1, shacks.Count)).UpgradingCostCrystal);
                }
                else if (define != null)
                {
                    Pay(player, define.CostType, define.BuildingCost);
                }
                player.Buildings.Add(record);
                // 金矿和魔法井从建好的时候开始产出，和客户端的FinishUpgrade一样（建造的时间是秒）
                if (record.BuildingType == (byte)BuildingType.GoldMine || record.BuildingType == (byte)BuildingType.ManaSource)
                {
                    player.ResourceProducing.Add(new RecordResourceProducingMacro(record.Uid, record.UpgradeEndTime * 1000L, 0f, 0f));
                }
            }
            break;
        case MessageType.CG_CREATE_TRAP_BUILDING:
            {
                // 用水晶买的陷阱是装满的：按1级表里的次数和每次的水晶价钱收，和客户端一样
                RecordBuildingInfoMacro record = ((CgCreateTrapBuilding)message).BuildingRecord;
                int fills = 0, price = 0;
                switch ((BuildingType)record.BuildingType)
                {
                case BuildingType.Trap:
                    fills = Tables().TrapPropertyData.GetPropertyByKeyName(1).AutoFillCountMax;
                    price = Tables().TrapPropertyData.GetPropertyByKeyName(1).FillOneCost;
                    break;
                case BuildingType.HeavyTrap:
                    fills = Tables().HeavyTrapPropertyData.GetPropertyByKeyName(1).AutoFillCountMax;
                    price = Tables().HeavyTrapPropertyData.GetPropertyByKeyName(1).FillOneCost;
                    break;
                case BuildingType.FogTrap:
                    fills = Tables().FogTrapPropertyData.GetPropertyByKeyName(1).AutoFillCountMax;
                    price = Tables().FogTrapPropertyData.GetPropertyByKeyName(1).FillOneCost;
                    break;
                case BuildingType.FrostTrap:
                    fills = Tables().FrostTrapPropertyData.GetPropertyByKeyName(1).AutoFillCountMax;
                    price = Tables().FrostTrapPropertyData.GetPropertyByKeyName(1).FillOneCost;
                    break;
                }
                Pay(player, CostType.Crystal, fills * price);
                player.Buildings.Add(record);
                player.Traps.Add(new RecordTrapInfoMacro(record.Uid, fills));
            }
            break;
        case MessageType.CG_START_UPGRADE_BUILDING:
            {
                CgStartUpgradeBuilding msg = (CgStartUpgradeBuilding)message;
                building = player.FindBuilding(msg.Uid);
                if (building != null)
                {
                    Pay(player, UpgradeCostType(building), UpgradeCost(building));
                    building.UpgradeStartTime = msg.UpgradeStartTime;
                    building.UpgradeEndTime = msg.UpgradeEndTime;
                    // 金矿和魔法井升级时不产出：旧等级产的先存起来，升级完了从结束的时候再产，和客户端一样
                    Produce(player, building, msg.UpgradeStartTime * 1000L, msg.UpgradeEndTime * 1000L);
                }
            }
            break;
        case MessageType.CG_CANCEL_UPGRADE_BUILDING:
            building = player.FindBuilding(((CgCancelUpgradeBuilding)message).Uid);
            if (building != null)
            {
                // 取消时退回价钱：建造中的退建造价（联盟城堡的废墟除外；用水晶买的陷阱退水晶），否则退升级价
                if (building.Level == 0 && player.Traps.RemoveAll(t => t.Uid == building.Uid) > 0)
                {
                    Pay(player, CostType.Crystal, -TrapCrystals(building));
                }
                else if (building.Level == 0 && building.BuildingType != (byte)BuildingType.AllianceCenter)
                {
                    Pay(player, UpgradeCostType(building), -Tables().BuildingDefinesData.GetPropertyByKeyName((BuildingType)building.BuildingType).BuildingCost);
                }
                else
                {
                    Pay(player, UpgradeCostType(building), -UpgradeCost(building));
                }
                building.UpgradeStartTime = 0;
                building.UpgradeEndTime = 0;
                // 金矿和魔法井从取消的时候再产出，和客户端一样
                Produce(player, building, ((CgCancelUpgradeBuilding)message).CancelTime * 1000L, ((CgCancelUpgradeBuilding)message).CancelTime * 1000L);
            }
            break;
        case MessageType.CG_BUILD_OR_UPGRADE_FINISH:
            {
                // 建造中的建筑是0级，完成后升一级
                CgBuildOrUpgradeFinish msg = (CgBuildOrUpgradeFinish)message;
                building = player.FindBuilding(msg.Uid);
                if (building != null)
                {
                    building.Level++;
                    building.UpgradeStartTime = 0;
                    building.UpgradeEndTime = 0;
                    // 用水晶完成的从这时候开始产出（按时间完成的本来就从结束的时候开始）
                    if (msg.FinishType == (byte)RecordMessageEncoder.FinishBuildType.costCrystals)
                    {
                        Produce(player, building, msg.EndTime * 1000L, msg.EndTime * 1000L);
                    }
                }
                player.RoleRecord.Crystal -= msg.CrystalCosted;
            }
            break;
        case MessageType.CG_MOVE_BUILDING:
            foreach (MoveBuildingMacro move in ((CgMoveBuilding)message).MoveBuilding ?? new MoveBuildingMacro[0])
            {
                building = player.FindBuilding(move.Uid);
                if (building != null)
                {
                    building.Position_x = move.Position_x;
                    building.Position_z = move.Position_z;
                }
            }
            break;
        case MessageType.CG_REMOVE_BUILDING:
            {
                int uid = ((CgRemoveBuilding)message).Uid;
                player.Buildings.RemoveAll(b => b.Uid == uid);
                player.ResourceProducing.RemoveAll(r => r.Uid == uid);
            }
            break;
        case MessageType.CG_CREATE_ADORNING:
            {
                RecordAdorningMacro adorning = ((CgCreateAdorning)message).Adorning;
                AdorningDefines define = Tables().AdorningDefinesData.GetPropertyByKeyName((AdorningType)adorning.AdorningType);
                if (define != null)
                {
                    Pay(player, define.CostType, define.Cost);
                }
                player.Adornings.Add(adorning);
            }
            break;
        case MessageType.CG_MOVE_ADORNING:
            foreach (MoveBuildingMacro move in ((CgMoveAdorning)message).MoveAdorning ?? new MoveBuildingMacro[0])
            {
                RecordAdorningMacro adorning = player.Adornings.Find(a => a.Uid == move.Uid);
                if (adorning != null)
                {
                    adorning.Position_x = move.Position_x;
                    adorning.Position_z = move.Position_z;
                }
            }
            break;
        case MessageType.CG_REMOVE_ADORNING:
            {
                int uid = ((CgRemoveAdorning)message).Uid;
                RecordAdorningMacro adorning = player.Adornings.Find(a => a.Uid == uid);
                if (adorning != null)
                {
                    // 退回表里价钱的一成，和客户端一样：钻石向上取整，别的货币不退
                    AdorningDefines define = Tables().AdorningDefinesData.GetPropertyByKeyName((AdorningType)adorning.AdorningType);
                    if (define.CostType == CostType.Gold || define.CostType == CostType.Mana)
                    {
                        Gain(player, define.CostType == CostType.Gold, define.Cost * 0.1f);
                    }
                    else if (define.CostType == CostType.Crystal)
                    {
                        player.RoleRecord.Crystal += (int)Math.Ceiling(define.Cost * 0.1f);
                    }
                }
                player.Adornings.RemoveAll(a => a.Uid == uid);
            }
            break;
        case MessageType.CG_ADD_RECORD_SUNDRY:
            player.Sundries.AddRange(((CgAddRecordSundry)message).RecordSundry ?? new RecordSundryMacro[0]);
            break;
        case MessageType.CG_START_REMOVE_RECORD_SUNDRY:
            {
                CgStartRemoveRecordSundry msg = (CgStartRemoveRecordSundry)message;
                RecordSundryMacro sundry = player.Sundries.Find(x => x.Uid == msg.Uid);
                if (sundry != null)
                {
                    // 开始清除时收表里的价钱，已经在清除的不再收
                    if (sundry.RemoveStartTime == 0)
                    {
                        ObstacleDefines define = Tables().ObstacleDefinesData.GetPropertyByKeyName((ObstacleType)sundry.SundryType);
                        Pay(player, define.CostType, define.Cost);
                    }
                    sundry.RemoveNowTime = msg.RemoveNowTime;
                    sundry.RemoveStartTime = msg.RemoveStartTime;
                    sundry.RemoveEndTime = msg.RemoveEndTime;
                }
            }
            break;
        case MessageType.CG_CANCEL_REMOVE_RECORD_SUNDRY:
            {
                int uid = ((CgCancelRemoveRecordSundry)message).Uid;
                RecordSundryMacro sundry = player.Sundries.Find(x => x.Uid == uid);
                if (sundry != null)
                {
                    // 取消时全部退回，和客户端一样：金币的退金币，别的退魔法
                    if (sundry.RemoveStartTime != 0)
                    {
                        ObstacleDefines define = Tables().ObstacleDefinesData.GetPropertyByKeyName((ObstacleType)sundry.SundryType);
                        Gain(player, define.CostType == CostType.Gold, define.Cost);
                    }
                    sundry.RemoveNowTime = 0;
                    sundry.RemoveStartTime = 0;
                    sundry.RemoveEndTime = 0;
                }
            }
            break;
        case MessageType.CG_FINISH_REMOVE_RECORD_SUNDRY:
            {
                CgFinishRemoveRecordSundry msg = (CgFinishRemoveRecordSundry)message;
                player.Sundries.RemoveAll(x => x.Uid == msg.Uid);
                player.RoleRecord.Crystal -= msg.CrystalCosted;
            }
            break;
        case MessageType.CG_BUY_BATTLE_SOUL:
            {
                CgBuyBattleSoul msg = (CgBuyBattleSoul)message;
                player.BattleSoul += msg.Soul;
                player.RoleRecord.Crystal -= msg.CostCrystal;
            }
            break;
        case MessageType.CG_REFILL_TRAP:
            {
                // 补满的次数按表里每次的水晶价钱收
                CgRefillTrap msg = (CgRefillTrap)message;
                RecordTrapInfoMacro trap = player.Traps.Find(t => t.Uid == msg.Uid);
                building = player.FindBuilding(msg.Uid);
                if (trap != null && building != null)
                {
                    trap.Num += msg.RefillNum;
                    player.RoleRecord.Crystal -= Tables().TrapPropertyData.GetPropertyByKeyName(building.Level).FillOneCost * msg.RefillNum;
                }
            }
            break;
        case MessageType.CG_COLLECT_RESOURCES:
            foreach (CollectResourceMacro collect in ((CgCollectResources)message).CollectEntitys ?? new CollectResourceMacro[0])
            {
                Collect(player, collect);
            }
            break;
        case MessageType.CG_SYNCHRONOUS_TRAIN:
            {
                CgSynchronousTrain msg = (CgSynchronousTrain)message;
                // 加进队列的按表里那一级的训练价钱收魔法，移出的退回；练完的不再收
                foreach (TroopInfoMacro troop in msg.AddOrDeductList ?? new TroopInfoMacro[0])
                {
                    int cost = TroopRow(troop.Type, troop.Level).TrainingCost * troop.Number;
                    if (troop.TroopType == (byte)TrainingEvent.TrainEventType.add)
                    {
                        Pay(player, CostType.Mana, cost);
                    }
                    else if (troop.TroopType == (byte)TrainingEvent.TrainEventType.remove)
                    {
                        Pay(player, CostType.Mana, -cost);
                    }
                }
                player.TroopProducing = msg.TroopProducingRecords ?? player.TroopProducing;
                player.TroopProduced = msg.TroopProducedRecords ?? player.TroopProduced;
                player.RoleRecord.Crystal -= msg.CrystalCosted;
            }
            break;
        case MessageType.CG_START_RESEACH:
            {
                CgStartReseach msg = (CgStartReseach)message;
                // 下一级的研究价钱，魔法
                Pay(player, CostType.Mana, NextResearchCost(player, msg.UpgradingTroopType));
                player.TroopTechnology.UpgradingTroopType = msg.UpgradingTroopType;
                player.TroopTechnology.LeftTime = msg.LeftTime;
                player.TroopTechnology.LastCheckedTime = msg.LastCheckedTime;
            }
            break;
        case MessageType.CG_FINISH_RESEACH:
            {
                CgFinishReseach msg = (CgFinishReseach)message;
                foreach (RecordTroopInfoMacro troop in player.TroopTechnology.TroopInfoList)
                {
                    if (troop.TroopType == msg.UpgradingTroopType)
                    {
                        troop.TroopLevel++;
                    }
                }
                player.TroopTechnology.UpgradingTroopType = 0;
                player.TroopTechnology.LeftTime = 0;
                player.RoleRecord.Crystal -= msg.CrystalCosted;
            }
            break;
        case MessageType.CG_CANCEL_RESEACH:
            // 客户端把研究价钱退成魔法
            if (player.TroopTechnology.UpgradingTroopType > 0)
            {
                Gain(player, false, NextResearchCost(player, player.TroopTechnology.UpgradingTroopType));
            }
            player.TroopTechnology.UpgradingTroopType = 0;
            player.TroopTechnology.LeftTime = 0;
            break;
        case MessageType.CG_BUY_HERO:
            {
                // 雇佣的价钱和货币在表里
                RecordHeroInfoMacro hero = ((CgBuyHero)message).HeroInfo;
                AllHeroSettingsProperty settings = Tables().AllHeroSettingsPropertyData.GetPropertyByKeyName((HeroName)hero.HeroName);
                Pay(player, settings.HireCostType, settings.HireCost);
                List<RecordHeroInfoMacro> heroes = new List<RecordHeroInfoMacro>(player.RoleRecord.HeroInfoList ?? new RecordHeroInfoMacro[0]);
                heroes.Add(hero);
                player.RoleRecord.HeroInfoList = heroes.ToArray();
                player.RoleRecord.EquipmentInfoList = player.RoleRecord.EquipmentInfoList ?? new RecordEquipmentInfoMacro[0];
            }
            break;
        case MessageType.CG_RECOVER_HERO_SKILL:
            // 技能次数和冷却换成新的；用钻石充的扣钻石
            foreach (RecoverHeroSkillMacro recover in ((CgRecoverHeroSkill)message).HeroSkillInfoArray ?? new RecoverHeroSkillMacro[0])
            {
                RecordHeroInfoMacro hero = Array.Find(player.RoleRecord.HeroInfoList ?? new RecordHeroInfoMacro[0], h => h.HeroName == recover.HeroName);
                if (hero != null && recover.HeroSkillInfo != null)
                {
                    List<HeroSkillInfoMacro> skills = new List<HeroSkillInfoMacro>(hero.HeroSkillList ?? new HeroSkillInfoMacro[0]);
                    skills.RemoveAll(x => x.SkillTypeId == recover.HeroSkillInfo.SkillTypeId);
                    skills.Add(recover.HeroSkillInfo);
                    hero.HeroSkillList = skills.ToArray();
                }
                if (recover.IsCostCrystal)
                {
                    Pay(player, CostType.Crystal, recover.CostCrystal);
                }
            }
            break;
        case MessageType.CG_PLAYER_EVENT_RECORD:
            {
                // 新手引导的进度，登录时随全部信息回给客户端；刚做完的一步是奖励的，奖励进仓库（装备由客户端另外要）
                EventMacro record = ((CgPlayerEventRecord)message).CurrentEvent;
                EventMacro last = player.CurrentEvent;
                GameEventEditorAction action = record == null ? null
                    : Tables().GameEventEditorActionData.GameEventEditorActionList.Find(a => a.ActionID == record.ActionID);
                GameEventEditorRewardsAction reward = action == null ? null
                    : Tables().GameEventEditorRewardsActionData.GameEventEditorRewardsActionList.Find(r => r.ActionType == action.ActionType);
                if (reward != null && (last == null || (last.EventID == record.EventID && last.ActionID != record.ActionID)))
                {
                    switch (reward.RewardActionType)
                    {
                    case RewardType.Gold:
                        Gain(player, true, reward.RewardNumber);
                        break;
                    case RewardType.Mana:
                        Gain(player, false, reward.RewardNumber);
                        break;
                    case RewardType.Soul:
                        player.BattleSoul += reward.RewardNumber;
                        break;
                    case RewardType.Crystal:
                        player.RoleRecord.Crystal += reward.RewardNumber;
                        break;
                    }
                }
                player.CurrentEvent = record ?? player.CurrentEvent;
            }
            break;
        case MessageType.CG_SKIP_TUTORIAL:
            {
                // 调试台的TestSkip：新手引导记成做完了
                EventMacro last = player.CurrentEvent ?? new EventMacro();
                player.CurrentEvent = new EventMacro(last.FristPlayGame, last.EventID, last.ActionID, 1, last.RenameCount);
            }
            break;
        case MessageType.CG_CHANGE_ACTIVE_HERO:
            player.RoleRecord.CurrentActiveHeroName = ((CgChangeActiveHero)message).CurrentActiveHeroName;
            break;
        case MessageType.CG_BUY_HERO_HP:
            {
                // 用钻石回满血：扣掉钻石，血回到这一级表里的满血
                CgBuyHeroHp msg = (CgBuyHeroHp)message;
                RecordHeroInfoMacro hero = Array.Find(player.RoleRecord.HeroInfoList ?? new RecordHeroInfoMacro[0], h => h.HeroName == msg.HeroName);
                if (hero != null)
                {
                    hero.Life = PlayerVillage.HeroLife(hero.HeroName, hero.Level);
                }
                player.RoleRecord.Crystal -= msg.CostCrystal;
            }
            break;
        case MessageType.CG_HERO_ADD_EXP_COST:
            {
                // 用钻石买经验：钻石按经验算，和客户端一样
                CgHeroAddExpCost msg = (CgHeroAddExpCost)message;
                Array.Find(player.RoleRecord.HeroInfoList, h => h.HeroName == msg.HeroUid).CurrentExp += msg.AddExp;
                player.RoleRecord.Crystal -= GameFuncTools.GetCrystalByExp(msg.AddExp);
            }
            break;
        case MessageType.CG_RECORD_STAGE_LEVEL_INFO:
            {
                // 关卡进度：同一关换成新的，登录时随角色记录回给客户端
                RecordStageLevelInfoMacro stage = ((CgRecordStageLevelInfo)message).RecordStageLevelInfo;
                List<RecordStageLevelInfoMacro> stages = new List<RecordStageLevelInfoMacro>(player.RoleRecord.StageLevelInfoList);
                stages.RemoveAll(s => s.Uid == stage.Uid);
                stages.Add(stage);
                player.RoleRecord.StageLevelInfoList = stages.ToArray();
            }
            break;
        case MessageType.CG_SWITCH_HERO_EQUIP:
            {
                CgSwitchHeroEquip msg = (CgSwitchHeroEquip)message;
                Array.Find(player.RoleRecord.HeroInfoList, h => h.HeroName == msg.HeroName).EquipmentIndex = msg.EquipmentIndex;
            }
            break;
        case MessageType.CG_DEAL_WITH_EQUIPMENT_IN_BAG:
            {
                // 卖掉背包里的装备
                int equipId = ((CgDealWithEquipmentInBag)message).EquipId;
                List<RecordEquipmentInfoMacro> equips = new List<RecordEquipmentInfoMacro>(player.RoleRecord.EquipmentInfoList);
                bool sold = equips.RemoveAll(e => e.EquipId == equipId) > 0;
                if (sold)
                {
                    // 卖价：金币和魔法各一份，和客户端一样
                    Gain(player, true, InventoryManager.EquipmentPrice);
                    Gain(player, false, InventoryManager.EquipmentPrice);
                }
                player.RoleRecord.EquipmentInfoList = equips.ToArray();
                reply.Add(new GcDeleteEquipmentInBag(sold));
            }
            break;
        case MessageType.CG_DEAL_WITH_NEW_EQUIPMENT:
            {
                // 待处理的装备：卖掉（金币和魔法各一份）或放进背包（背包满了不放）
                CgDealWithNewEquipment msg = (CgDealWithNewEquipment)message;
                List<RecordEquipmentInfoMacro> bag = new List<RecordEquipmentInfoMacro>(player.RoleRecord.EquipmentInfoList ?? new RecordEquipmentInfoMacro[0]);
                List<RecordEquipmentInfoMacro> put = new List<RecordEquipmentInfoMacro>();
                byte error = 0;
                foreach (int equipId in msg.EquipIdList ?? new int[0])
                {
                    UntreatedEquipMacro pending = player.UntreatedEquips.Find(x => x.Equip.EquipId == equipId);
                    if (pending == null)
                    {
                        error = (byte)InventoryManager.DealWithPendingEquipmentResult.IdNotExist;
                    }
                    else if (msg.OperationType == (byte)InventoryManager.PendingEquipmentOperation.Sell)
                    {
                        player.UntreatedEquips.Remove(pending);
                        Gain(player, true, InventoryManager.EquipmentPrice);
                        Gain(player, false, InventoryManager.EquipmentPrice);
                    }
                    else if (bag.Count >= player.RoleRecord.MaxEquipmentCount)
                    {
                        error = (byte)InventoryManager.DealWithPendingEquipmentResult.BagFull;
                    }
                    else
                    {
                        player.UntreatedEquips.Remove(pending);
                        bag.Add(pending.Equip);
                        put.Add(pending.Equip);
                    }
                }
                player.RoleRecord.EquipmentInfoList = bag.ToArray();
                if (put.Count > 0)
                {
                    reply.Add(new GcUpdateEquipmentInBag(put.ToArray()));
                }
                reply.Add(new GcDealWithNewEquipmentResult(error == 0, error));
            }
            break;
        case MessageType.CG_CREATE_EQUIP_BY_NAME:
            {
                // 战斗（引导或关卡）得到的装备和赌到的装备，先放在战斗得到的待处理里；赌的收赌博的金币
                CgCreateEquipByName msg = (CgCreateEquipByName)message;
                if (msg.CreateType == (byte)InventoryManager.CreateEquipmentByNameReason.Gamble)
                {
                    Pay(player, CostType.Gold, ViewGamble.GambleCost);
                }
                UntreatedEquipMacro created = AddUntreatedEquip(player, msg.EquipName);
                reply.Add(new GcUpdateUntreatedEquipmentByType((byte)created.EquipGetType, new[] { created }));
            }
            break;
        case MessageType.CG_ROLEMAX_EQUIPMENT_COUNT:
            {
                // 装备栏加一格，价钱按加的那一格
                TokenExpandInventoryCapacity price = Tables().TokenExpandInventoryCapacityData.GetPropertyByKeyName(player.RoleRecord.MaxEquipmentCount + 1);
                if (price != null)
                {
                    player.RoleRecord.MaxEquipmentCount++;
                    player.RoleRecord.Crystal -= price.ExpandTokenCost;
                }
            }
            break;
        case MessageType.CG_BUY_RESOURCE:
            {
                CgBuyResource msg = (CgBuyResource)message;
                RecordResourceProducingMacro storage = Storage(player, msg.BuyResourceType == 1 ? (int)BuildingType.GoldStorage : (int)BuildingType.ManaStorage);
                if (msg.BuyResourceType == 4)
                {
                    // 战魂
                    player.BattleSoul += msg.BuyResourceValue;
                }
                else if (storage != null && msg.BuyResourceType == 1)
                {
                    storage.Gold += msg.BuyResourceValue;
                }
                else if (storage != null)
                {
                    storage.Energy += msg.BuyResourceValue;
                }
                player.RoleRecord.Crystal -= msg.CostCrystal;
            }
            break;
        case MessageType.CG_CRYSTAL_COST:
            player.RoleRecord.Crystal -= ((CgCrystalCost)message).CostCount;
            break;
        case MessageType.CG_CHANGE_NICK_NAME:
            player.NickName = ((CgChangeNickName)message).NickName;
            break;
        case MessageType.CG_BIND_USER_PASSWORD:
            {
                CgBindUserPassword msg = (CgBindUserPassword)message;
                long pgid;
                long.TryParse(msg.PgId, out pgid);
                _accounts[msg.User] = new Account { Password = msg.Password, Pgid = pgid };
                reply.Add(new GcBindUserPassword(true, string.Empty));
            }
            break;
        default:
            ApplyBattle(player, message, reply);
            break;
        }
    }

    private void ApplyBattle(PlayerVillage player, AbstractNetMessage message, List<AbstractNetMessage> reply)
    {
        switch (message.Type)
        {
        case MessageType.CG_MARCH_ATTACK_TARGET_BY_ID:
        case MessageType.CG_ATTACK_APPOINT_TARGET:
        case MessageType.CG_REVENGE:
            {
                PlayerVillage target = _target;
                if (message is CgAttackAppointTarget)
                {
                    target = FindPlayer(((CgAttackAppointTarget)message).DefenceId) ?? _target;
                }
                else if (message is CgRevenge)
                {
                    target = FindPlayer(((CgRevenge)message).DefenceId) ?? _target;
                }
                else
                {
                    // 搜索：收搜索的金币（按大本营等级，和客户端一样），找一个别的玩家
                    Pay(player, CostType.Gold, MatchCost(player));
                    target = Opponent(player);
                }
                short battleId = _nextBattleId++;
                _battleDrops[battleId] = Drops(target);
                reply.Add(new GcAttackTargetInfo(battleId, target.PlayerId, target.NickName, target.Level, 0,
                    10, 5, 5, 10, target.Buildings.ToArray(), target.ResourceProducing.ToArray(), target.Sundries.ToArray(),
                    target.Adornings.ToArray(), new RecordTrapInfoMacro[0], 0.2f, 0, string.Empty, 0, _battleDrops[battleId]));
            }
            break;
        case MessageType.CG_REPORT_BATTLE:
            {
                CgReportBattle msg = (CgReportBattle)message;
                if (!_replays.ContainsKey(msg.BattleId) && msg.Report != null)
                {
                    // 战利品：进攻方得到带星级加成的（放不下的不要），防守方失去抢走的；进攻方用掉放下的兵
                    DestroyStarBonusSetting bonus = Tables().DestroyStarBonusSettingData.GetPropertyByKeyName(msg.Report.Star);
                    float rate = 1f + (bonus == null ? 0f : bonus.BounsPercent);
                    Gain(player, true, (float)Math.Floor(msg.Report.LootGold * rate));
                    Gain(player, false, (float)Math.Floor(msg.Report.LootEnergy * rate));
                    PlayerVillage defender = FindPlayer(msg.DefenderUid);
                    if (defender != null)
                    {
                        Pay(defender, CostType.Gold, Math.Min(msg.Report.LootGold, Held(defender, true)));
                        Pay(defender, CostType.Mana, Math.Min(msg.Report.LootEnergy, Held(defender, false)));
                    }
                    SpendTroops(player, msg.Report.DropedTroopInfoList);
                    KeepHero(player, msg.Report.DropedHeroInfo);
                    DropEntityMacro[] drops;
                    if (msg.Report.BVictory && _battleDrops.TryGetValue(msg.BattleId, out drops))
                    {
                        KeepDrops(player, drops, msg.Report.BuildingList, reply);
                    }
                }
                _replays[msg.BattleId] = msg.OpData;
                List<BattleReportLogMacro> logs;
                if (msg.RevengeBattleId > 0 && msg.Report != null)
                {
                    // 复仇：报了仇的那条战报和这次的都不能再复仇
                    msg.Report.IsRevenge = true;
                    BattleReportLogMacro avenged = _battleLogs.TryGetValue(player.PlayerId, out logs) ? logs.Find(l => l.BattleId == msg.RevengeBattleId) : null;
                    if (avenged != null)
                    {
                        avenged.Report.IsRevenge = true;
                    }
                }
                if (!_battleLogs.TryGetValue(msg.DefenderUid, out logs))
                {
                    logs = new List<BattleReportLogMacro>();
                    _battleLogs[msg.DefenderUid] = logs;
                }
                logs.Add(new BattleReportLogMacro(msg.BattleId, player.PlayerId, player.NickName, player.Level, 0,
                    Now(), msg.Report, false, msg.OpData != null, null, 0));
                reply.Add(new GcReportBattleSuc(true));
            }
            break;
        case MessageType.CG_CONSOLE_GAME_BATTLE:
            {
                // 关卡的结果：抢到的放进仓库，放下的兵用掉
                CgConsoleGameBattle msg = (CgConsoleGameBattle)message;
                Gain(player, true, msg.RobGold);
                Gain(player, false, msg.RobMana);
                SpendTroops(player, msg.DropedTroopInfoList);
                KeepHero(player, msg.DropedHeroInfo);
            }
            break;
        case MessageType.CG_REQUEST_BATTLE_LOGS:
            {
                List<BattleReportLogMacro> logs;
                _battleLogs.TryGetValue(player.PlayerId, out logs);
                List<ChallengeReportLogMacro> challengeLogs;
                _challengeLogs.TryGetValue(player.PlayerId, out challengeLogs);
                reply.Add(new GcRefreshBattleReportLog(logs == null ? new BattleReportLogMacro[0] : logs.ToArray(),
                    challengeLogs == null ? new ChallengeReportLogMacro[0] : challengeLogs.ToArray()));
                // 发出去的就读过了：存一份已读的，回复里的还是原来的
                if (logs != null)
                {
                    _battleLogs[player.PlayerId] = logs.ConvertAll(l => new BattleReportLogMacro(l.BattleId, l.AttackerId, l.AttackerName,
                        l.AttackerLevel, l.AttackerTitle, l.AttackTime, l.Report, true, l.HasOpData, l.HeroEquipment, l.Group));
                }
                if (challengeLogs != null)
                {
                    _challengeLogs[player.PlayerId] = challengeLogs.ConvertAll(l => new ChallengeReportLogMacro(l.BattleId, l.AttackerId,
                        l.AttackerName, l.AttackerLevel, l.AttackerTitle, l.AttackTime, l.Report, true, l.HasOpData, l.HeroEquipment,
                        l.Fame_atk_win, l.Fame_def_win, l.Fame_atk_lose, l.Fame_def_lost, l.Group, l.DefFame));
                }
            }
            break;
        case MessageType.CG_GET_BATTLE_REPLAY:
            {
                int uid = ((CgGetBattleReplay)message).Uid;
                byte[] opData;
                if (_replays.TryGetValue(uid, out opData))
                {
                    reply.Add(new GcBattleReplay(uid, opData));
                }
                else
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                }
            }
            break;
        case MessageType.CG_GET_PLAYER_DETAILS:
            {
                PlayerVillage target = FindPlayer(((CgGetPlayerDetails)message).PlayerId);
                if (target != null)
                {
                    reply.Add(target.ToPlayerDetails());
                }
                else
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                }
            }
            break;
        default:
            ApplyStore(player, message, reply);
            break;
        }
    }

    /// <summary>
    /// Quests, props, shields, the item bag and runes: each answered with its
    /// result message, as its sender waits for it.
    /// </summary>
    private void ApplyStore(PlayerVillage player, AbstractNetMessage message, List<AbstractNetMessage> reply)
    {
        switch (message.Type)
        {
        case MessageType.CG_UPDATE_QUEST:
            foreach (QuestMacro quest in ((CgUpdateQuest)message).QuestList ?? new QuestMacro[0])
            {
                player.Quests[quest.QuestId] = quest;
            }
            break;
        case MessageType.CG_CLAIM_QUEST:
            {
                // 完成了的任务才能领；奖励进仓库和钻石，在结果之前发给客户端
                int questId = ((CgClaimQuest)message).QuestId;
                QuestMacro quest;
                bool claimed = player.Quests.TryGetValue(questId, out quest) && quest.CanClaim && player.Quests.Remove(questId);
                CommonQuestDefine define = claimed ? Tables().CommonQuestDefineData.GetPropertyByKeyName(questId) : null;
                if (define != null)
                {
                    RecordResourceProducingMacro gold = Storage(player, 6);
                    RecordResourceProducingMacro energy = Storage(player, 7);
                    gold.Gold += define.BonusGold;
                    energy.Energy += define.BonusEnergy;
                    reply.Add(new GcResourceInfo(new[] { gold, energy }));
                    if (define.BonusCrystal > 0)
                    {
                        player.RoleRecord.Crystal += define.BonusCrystal;
                        reply.Add(new GcCrystalUpdated(0, player.RoleRecord.Crystal));
                    }
                }
                reply.Add(new GcClaimQuestResult(questId, claimed, claimed ? 0 : 1));
                if (claimed)
                {
                    reply.Add(new GcQuestUpdatedList(new QuestMacro[0], new[] { questId }));
                }
            }
            break;
        case MessageType.CG_BUY_PROPS:
            {
                // 道具：表里的水晶价钱，买到的是LimitTime秒的增益，先发增益再发结果
                PayPropsDefines props = Tables().PayPropsDefinesData.GetPropertyByKeyName((PayPropsType)((CgBuyProps)message).PropsType);
                int cost = props != null && props.CostType == CostType.Crystal ? props.Cost : 0;
                bool bought = props != null && player.RoleRecord.Crystal >= cost;
                if (bought)
                {
                    long now = Now();
                    player.RoleRecord.Crystal -= cost;
                    TimeBuffMacro buff = new TimeBuffMacro((int)props.BuffType, new[] {
                        new TimeBuffEffectorMacro((int)AffectReason.payTool, props.RateValue, props.FixedValue, now, now + props.LimitTime * 1000L) });
                    _liveOps.KeepTimeBuff(player, buff);
                    reply.Add(new GcTimeBuffUpdatedList(new[] { buff }, new int[0]));
                }
                reply.Add(new GcBuyPropsResult(bought, ((CgBuyProps)message).PropsType));
            }
            break;
        case MessageType.CG_BUY_SHIELD:
            {
                // 护盾的时长和冷却在表里，单位是小时
                ShieldShopConfig shield = Tables().ShieldShopConfigData.GetPropertyByKeyName(((CgBuyShield)message).ShieldId);
                long now = Now();
                if (shield == null || player.ShieldBuyCdEndTime > now || player.RoleRecord.Crystal < shield.Cost)
                {
                    reply.Add(new GcBuyShieldResult(false, PlayerVillage.SecondsLeft(player.ShieldEndTime), PlayerVillage.SecondsLeft(player.ShieldBuyCdEndTime)));
                    break;
                }
                player.RoleRecord.Crystal -= shield.Cost;
                player.ShieldEndTime = Math.Max(player.ShieldEndTime, now) + (long)(shield.Length * 3600 * 1000);
                player.ShieldBuyCdEndTime = now + (long)(shield.CoolDown * 3600 * 1000);
                int left = PlayerVillage.SecondsLeft(player.ShieldEndTime);
                int cdLeft = PlayerVillage.SecondsLeft(player.ShieldBuyCdEndTime);
                reply.Add(new GcBuyShieldResult(true, left, cdLeft));
                reply.Add(new GcShiledUpdate(left, cdLeft));
            }
            break;
        case MessageType.CG_DEAL_WITH_ITEM:
            {
                // 卖掉或用掉：从背包里扣，回剩下的数量
                CgDealWithItem msg = (CgDealWithItem)message;
                ItemMacro item = msg.Item;
                ItemMacro held = player.Items.Find(x => x.ItemId == item.ItemId);
                if (msg.OperationType == (byte)ItemBagManager.InBagItemOperation.Sell && held != null && held.Count >= item.Count)
                {
                    // 卖价按个数，金币和魔法各一份
                    Gain(player, true, ItemBagManager.ItemPrice * item.Count);
                    Gain(player, false, ItemBagManager.ItemPrice * item.Count);
                }
                else if (msg.OperationType == (byte)ItemBagManager.InBagItemOperation.Use && held != null && held.Count >= item.Count)
                {
                    UseOnHero(player, Tables().ItemPropertyData.GetPropertyByKeyName(item.ItemId), item.Count, reply);
                }
                TakeItem(player, item.ItemId, item.Count, reply);
            }
            break;
        case MessageType.CG_DEAL_WITH_NEW_ITEM:
            {
                CgDealWithNewItem msg = (CgDealWithNewItem)message;
                foreach (UntreatedItemListMacro item in msg.UntreateditemList ?? new UntreatedItemListMacro[0])
                {
                    int idx = player.UntreatedItems.FindIndex(x => x.ItemId == item.ItemId && x.ItemGetType == item.ItemGetType);
                    if (idx >= 0)
                    {
                        player.UntreatedItems.RemoveAt(idx);
                        if (msg.OperationType == (byte)ItemBagManager.PendingItemOperation.PutToBag)
                        {
                            TakeItem(player, item.ItemId, -1, reply);
                        }
                        else
                        {
                            Gain(player, true, ItemBagManager.ItemPrice);
                            Gain(player, false, ItemBagManager.ItemPrice);
                        }
                    }
                }
                reply.Add(new GcUntreatedItemList(player.UntreatedItems.ToArray()));
            }
            break;
        case MessageType.CG_EXPAND_BAG:
            {
                // 扩到表里的下一行，价钱在那一行
                List<ItemBagExpand> expands = Tables().ItemBagExpandData.ItemBagExpandList;
                int next = expands.FindIndex(x => x.Slots == player.ItemBagSlotCount) + 1;
                if (next > 0 && next < expands.Count)
                {
                    player.ItemBagSlotCount = expands[next].Slots;
                    player.RoleRecord.Crystal -= expands[next].Price;
                }
                reply.Add(new GcItemBagSlotCount(player.ItemBagSlotCount));
            }
            break;
        case MessageType.CG_GM_CREATE_ITEM:
            // 调试台的bagitem：一个放进背包
            TakeItem(player, ((CgGmCreateItem)message).ItemId, -1, reply);
            break;
        case MessageType.CG_BUY_RUNE:
            {
                // 买到的符文先放在待处理里
                CgBuyRune msg = (CgBuyRune)message;
                RuneStoreItem store = Tables().RuneStoreItemData.GetPropertyByKeyName(msg.RuneStoreType);
                List<UntreatedItemListMacro> bought = new List<UntreatedItemListMacro>();
                for (int i = 0; store != null && i < store.RuneCount; i++)
                {
                    bought.Add(new UntreatedItemListMacro(3, Tables().ItemPropertyData.ItemPropertyList.Find(
                        x => x.RelevanceType == ItemRelevaceType.Rune && Tables().RunePropertyData.GetPropertyByKeyName(x.RelevanceId).Level == store.RuneLevel).Id));
                }
                player.UntreatedItems.AddRange(bought);
                player.RoleRecord.Crystal -= msg.CostCrystal;
                reply.Add(new GcBuyRuneResult((byte)(store != null ? 1 : 2), bought.ToArray()));
            }
            break;
        case MessageType.CG_UPGRADE_RUNE:
            {
                // 合成用掉放进去的符文和表里的魔法、战魂，得到下一级的一个
                CgUpgradeRune msg = (CgUpgradeRune)message;
                RunePropertyData runes = Tables().RunePropertyData;
                RuneMakeRule rule = runes.GetPropertyByKeyName(msg.BaseRuneId) == null ? null
                    : Tables().RuneMakeRuleData.GetPropertyByKeyName(runes.GetPropertyByKeyName(msg.BaseRuneId).Level);
                ItemMacro held = player.Items.Find(x => x.ItemId == RuneItemId(msg.BaseRuneId));
                if (rule == null || held == null || held.Count < msg.Count || msg.Count < rule.MinUpgradeCount || msg.Count > rule.MaxUpgradeCount)
                {
                    reply.Add(new GcUpgradeRuneResult(msg.BaseRuneId, 0, (byte)RuneMsg.RuneOperateResult.Failed));
                    break;
                }
                Pay(player, CostType.Mana, rule.UpgradeCostMana);
                Pay(player, CostType.Soul, rule.UpgradeCoseSoul);
                TakeItem(player, RuneItemId(msg.BaseRuneId), msg.Count, reply);
                int next = RuneManager.GetRuneProperty(msg.BaseRuneId, rule.NextRuneLevel).Id;
                TakeItem(player, RuneItemId(next), -1, reply);
                reply.Add(new GcUpgradeRuneResult(msg.BaseRuneId, next, (byte)RuneMsg.RuneOperateResult.Success));
            }
            break;
        case MessageType.CG_UNLOCK_HERO_RUNE_SLOT:
            {
                CgUnlockHeroRuneSlot msg = (CgUnlockHeroRuneSlot)message;
                // 解锁的战魂在表里
                Pay(player, CostType.Soul, Tables().RuneHeroSlotUnlockData.GetPropertyByKeyName(msg.SlotId).UnlockCoseSoul);
                SetHeroSlot(player, msg.HeroName, msg.SlotId, -1);
                reply.Add(new GcUnlockHeroRuneSlotResult(msg.HeroName, msg.SlotId, 1));
            }
            break;
        case MessageType.CG_EQUIP_RUNE_TO_HERO:
            {
                CgEquipRuneToHero msg = (CgEquipRuneToHero)message;
                SetHeroSlot(player, msg.HeroName, msg.SlotId, msg.RuneId);
                TakeItem(player, RuneItemId(msg.RuneId), 1, reply);
                reply.Add(new GcEuiptRuneToHeroResult(msg.RuneId, msg.HeroName, msg.SlotId, 1));
            }
            break;
        case MessageType.CG_DISBOARD_RUNE_TO_HERO:
            {
                CgDisboardRuneToHero msg = (CgDisboardRuneToHero)message;
                reply.Add(new GcDisboardRuneToHeroResult(msg.HeroName, msg.SlotId, 1));
            }
            break;
        case MessageType.CG_EQUIP_RUNE_TO_BUILDING:
            {
                CgEquipRuneToBuilding msg = (CgEquipRuneToBuilding)message;
                RecordBuildingInfoMacro building = player.FindBuilding(msg.BuildingId);
                if (building != null)
                {
                    building.RuneIdEquiped = msg.RuneId;
                    TakeItem(player, RuneItemId(msg.RuneId), 1, reply);
                }
                reply.Add(new GcEquipRuneToBuildingResult(msg.BuildingId, msg.RuneId, 1));
            }
            break;
        case MessageType.CG_DISBOARD_RUNE_TO_BUILDING:
            {
                CgDisboardRuneToBuilding msg = (CgDisboardRuneToBuilding)message;
                RecordBuildingInfoMacro building = player.FindBuilding(msg.BuildingId);
                if (building != null)
                {
                    building.RuneIdEquiped = 0;
                }
                reply.Add(new GcDisboardRuneToBuildingResult(msg.BuildingId, msg.RuneId, 1));
            }
            break;
        default:
            if (!_clans.Apply(player, message, FindPlayer, reply) && !_liveOps.Apply(player, message, reply))
            {
                ApplyChallenge(player, message, reply);
            }
            break;
        }
    }

    /// <summary>
    /// The arena: a match against the second player, its report and replay, and the copy of a
    /// layout.
    /// </summary>
    private void ApplyChallenge(PlayerVillage player, AbstractNetMessage message, List<AbstractNetMessage> reply)
    {
        switch (message.Type)
        {
        case MessageType.CG_CHANGE_CHALLENGE_STATUS:
            reply.Add(new GcChangeChallengeStatusResult(true));
            break;
        case MessageType.CG_MARCH_CHALLENGE_TARGET_BY_ID:
        case MessageType.CG_GM_CHALLENGE_BY_ID:
            {
                PlayerVillage target = Opponent(player);
                if (message is CgGmChallengeById)
                {
                    target = FindPlayer(((CgGmChallengeById)message).DefencerId) ?? _target;
                }
                reply.Add(new GcChallengeTargetInfo(_nextBattleId++, target.PlayerId, target.NickName, target.Level, 0,
                    FameAtkWin, FameDefWin, FameAtkLose, FameDefLost, target.Buildings.ToArray(), target.Sundries.ToArray(), target.Adornings.ToArray(),
                    new RecordTrapInfoMacro[0], 180, WinBattleSoul, LoseBattleSoul, 0, player.ChallengeCount, Now(), 0, string.Empty, 0));
            }
            break;
        case MessageType.CG_REPORT_CHALLENGE:
            {
                CgReportChallenge msg = (CgReportChallenge)message;
                _challengeReplays[msg.BattleId] = msg.OpData;
                List<ChallengeReportLogMacro> logs;
                if (!_challengeLogs.TryGetValue(msg.DefenderUid, out logs))
                {
                    logs = new List<ChallengeReportLogMacro>();
                    _challengeLogs[msg.DefenderUid] = logs;
                }
                PlayerVillage defender = FindPlayer(msg.DefenderUid);
                if (msg.Report != null)
                {
                    // 荣誉和战魂：赢了拿发出去的数，输了按破坏的百分比折算，和客户端的战报一样（BattleLogManager）
                    int percent = Convert.ToInt32(msg.Report.DamagePercentage * 100);
                    bool win = msg.Report.BVictory;
                    AddFame(player, win ? FameAtkWin : BattleLogManager.AdjustAttackerFaildFame(FameAtkLose, percent));
                    player.BattleSoul += win ? WinBattleSoul : BattleLogManager.AdjustFaildSoul(LoseBattleSoul, percent);
                    player.ChallengeBattles++;
                    player.ChallengeWins += win ? 1 : 0;
                    if (defender != null)
                    {
                        AddFame(defender, win ? FameDefLost : BattleLogManager.AdjustDefenderWinFame(FameDefWin, percent));
                    }
                }
                logs.Add(new ChallengeReportLogMacro(msg.BattleId, player.PlayerId, player.NickName, player.Level, 0, Now(), msg.Report,
                    false, msg.OpData != null, null, FameAtkWin, FameDefWin, FameAtkLose, FameDefLost, 0, (short)(defender == null ? 0 : defender.Fame)));
                if (player.ChallengeCount > 0)
                {
                    player.ChallengeCount--;
                }
                reply.Add(new GcReportChallengeSuc(true));
            }
            break;
        case MessageType.CG_GET_CHALLENGE_REPLAY:
            {
                int uid = ((CgGetChallengeReplay)message).Uid;
                byte[] opData;
                if (_challengeReplays.TryGetValue(uid, out opData))
                {
                    reply.Add(new GcChallengeReplay(uid, opData));
                }
                else
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                }
            }
            break;
        case MessageType.CG_BUY_CHALLENGE_COUNT:
            // 价格不在这里：不卖
            reply.Add(new GcBuyChallengeCountResult(false, player.ChallengeCount, Now(), player.RoleRecord.Crystal));
            break;
        case MessageType.CG_LAYOUT_CHANGED:
            player.LayoutChanged = true;
            break;
        case MessageType.CG_BACKUP_COPY:
            player.LayoutChanged = false;
            // 备份此刻的布局：拷贝一份，之后的移动不改它
            player.CopyBuildings = player.Buildings.ConvertAll(b => new RecordBuildingInfoMacro(b.Uid, b.BuildingType, b.Level,
                b.Position_x, b.Position_z, b.Hp, b.UpgradeStartTime, b.UpgradeEndTime, b.RuneIdEquiped)).ToArray();
            player.CopyAdornings = player.Adornings.ConvertAll(a => new RecordAdorningMacro(a.Uid, a.AdorningType, a.Position_x, a.Position_z)).ToArray();
            reply.Add(new GcBackupCopyResult(true));
            break;
        case MessageType.CG_GET_PLAYER_COPY_INFO:
            {
                PlayerVillage target = FindPlayer(((CgGetPlayerCopyInfo)message).TargetId);
                if (target == null)
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                    break;
                }
                reply.Add(new GcGetPlayerCopyInfo(target.PlayerId, target.NickName, target.Level, 0, target.Fame, 0, 0,
                    string.Empty, 0, target.CopyBuildings ?? target.Buildings.ToArray(), target.Sundries.ToArray(),
                    target.CopyAdornings ?? target.Adornings.ToArray()));
            }
            break;
        default:
            ApplyPurchase(player, message, reply);
            break;
        }
    }

    public static DataManager Tables()
    {
        if (CharacterDefineData.Instance.Manager == null)
        {
            IEnumerator load = CharacterDefineData.Instance.LoadData();
            while (load.MoveNext())
            {
            }
        }
        return CharacterDefineData.Instance.Manager;
    }

    /// <summary>
    /// No store confirms a purchase here: every check answers Invalid and no gems are credited.
    /// </summary>
    private void ApplyPurchase(PlayerVillage player, AbstractNetMessage message, List<AbstractNetMessage> reply)
    {
        const int Invalid = 2;
        if (message is CgCheckIap)
        {
            CgCheckIap msg = (CgCheckIap)message;
            reply.Add(new GcCheckIapResult(false, msg.StoreType, Invalid, msg.Timestamp));
        }
        else if (message is CgFakeCheckIap)
        {
            reply.Add(new GcCheckIapResult(false, 0, Invalid, 0));
        }
        else if (message is CgGoogleIapVerify)
        {
            // Google的校验没有Invalid：KeepItLater，不消耗订单，也不加钻石
            reply.Add(new GcGoogleIapVerifyResult(((CgGoogleIapVerify)message).OrderId, (int)GoogleIabChecker.VerifyResult.KeepItLater));
        }
        else if (message.GetType().Name.EndsWith("CheckIap"))
        {
            // 渠道订单检查：回应是下一个编号，ErrorCode是Invalid
            AbstractNetMessage result = MessageFactory.NewMessage((short)(message.Type + 1));
            result.GetType().GetProperty("ErrorCode").SetValue(result, (byte)Invalid);
            reply.Add(result);
        }
    }

    /// <summary>
    /// Takes count of an item from the bag (a negative count puts it in) and tells the client the
    /// count left; a bag with too few of it is left as it is.
    /// </summary>
    private static void TakeItem(PlayerVillage player, int itemId, int count, List<AbstractNetMessage> reply)
    {
        ItemMacro item = player.Items.Find(x => x.ItemId == itemId);
        if (item == null)
        {
            item = new ItemMacro(itemId, 0);
            player.Items.Add(item);
        }
        if (item.Count >= count)
        {
            item.Count -= count;
        }
        reply.Add(new GcItemInfo(new ItemMacro(itemId, item.Count)));
        player.Items.RemoveAll(x => x.Count <= 0);
    }

    /// <summary>
    /// An item used on the active hero, as its table row says: a life potion heals that part of the
    /// life of the hero's level, an EXP scroll adds that experience, a skill scroll ("skill#count")
    /// that many uses of the skill. The hero's record goes back to the client, which waits for it.
    /// </summary>
    private static void UseOnHero(PlayerVillage player, ItemProperty row, int count, List<AbstractNetMessage> reply)
    {
        RecordHeroInfoMacro hero = Array.Find(player.RoleRecord.HeroInfoList ?? new RecordHeroInfoMacro[0],
            h => h.HeroName == player.RoleRecord.CurrentActiveHeroName);
        if (hero == null || row == null)
        {
            return;
        }
        switch (row.RelevanceType)
        {
        case ItemRelevaceType.HP_Potion:
            {
                int life = PlayerVillage.HeroLife(hero.HeroName, hero.Level);
                hero.Life = Math.Min(life, hero.Life + (int)(life * float.Parse(row.Parameters) * count));
            }
            break;
        case ItemRelevaceType.XP_Scroll:
            hero.CurrentExp += int.Parse(row.Parameters) * count;
            break;
        case ItemRelevaceType.SkillScroll:
            {
                string[] parts = row.Parameters.Split('#');
                int skill = (int)Enum.Parse(typeof(HeroSkill), parts[0]);
                List<HeroSkillInfoMacro> skills = new List<HeroSkillInfoMacro>(hero.HeroSkillList ?? new HeroSkillInfoMacro[0]);
                HeroSkillInfoMacro info = skills.Find(x => x.SkillTypeId == skill);
                if (info == null)
                {
                    info = new HeroSkillInfoMacro(skill, 0, 0);
                    skills.Add(info);
                }
                info.SkillCount += int.Parse(parts[1]) * count;
                hero.HeroSkillList = skills.ToArray();
            }
            break;
        default:
            return;
        }
        reply.Add(new GcRecordHeroInfo(hero));
    }

    /// <summary>
    /// A piece a battle gives or the gamble rolls, pending until taken: the next equipment id, with
    /// its table row's properties (as the seeded sword has them).
    /// </summary>
    private static UntreatedEquipMacro AddUntreatedEquip(PlayerVillage player, int equipName)
    {
        int equipId = 0;
        foreach (RecordEquipmentInfoMacro equip in player.RoleRecord.EquipmentInfoList ?? new RecordEquipmentInfoMacro[0])
        {
            equipId = Math.Max(equipId, equip.EquipId);
        }
        player.UntreatedEquips.ForEach(x => equipId = Math.Max(equipId, x.Equip.EquipId));
        UntreatedEquipMacro created = new UntreatedEquipMacro((int)InventoryManager.InventorySourceType.Attack,
            new RecordEquipmentInfoMacro(equipId + 1, equipName, PlayerVillage.EquipProperties(equipName)));
        player.UntreatedEquips.Add(created);
        return created;
    }

    private static int RuneItemId(int runeId)
    {
        ItemProperty item = Tables().ItemPropertyData.ItemPropertyList.Find(x => x.RelevanceType == ItemRelevaceType.Rune && x.RelevanceId == runeId);
        return item == null ? 0 : item.Id;
    }

    private static void SetHeroSlot(PlayerVillage player, int heroName, byte slotId, int runeId)
    {
        RecordHeroInfoMacro hero = Array.Find(player.RoleRecord.HeroInfoList, h => h.HeroName == heroName);
        if (hero == null)
        {
            return;
        }
        List<HeroSlotInfoMarco> slots = new List<HeroSlotInfoMarco>(hero.HeroSlotList ?? new HeroSlotInfoMarco[0]);
        slots.RemoveAll(x => x.SlotId == slotId);
        slots.Add(new HeroSlotInfoMarco(slotId, true, runeId));
        hero.HeroSlotList = slots.ToArray();
    }

    private static void Collect(PlayerVillage player, CollectResourceMacro collect)
    {
        RecordBuildingInfoMacro mine = player.FindBuilding(collect.Uid);
        RecordResourceProducingMacro produced = player.ResourceProducing.Find(r => r.Uid == collect.Uid);
        if (mine == null || produced == null)
        {
            return;
        }
        produced.Gold = 0;
        produced.Energy = 0;
        produced.LastCheckedTime = collect.CollectTime;
        // 和客户端一样：先放进大本营，满了再放进仓库
        bool gold = mine.BuildingType == (byte)BuildingType.GoldMine;
        float value = collect.ResourceValue;
        RecordBuildingInfoMacro main = player.Buildings.Find(b => b.BuildingType == (byte)BuildingType.Main);
        if (main != null)
        {
            MainBuildingProperty property = Tables().MainBuildingPropertyData.GetPropertyByKeyName(main.Level);
            RecordResourceProducingMacro held = player.ResourceProducing.Find(r => r.Uid == main.Uid);
            if (held == null)
            {
                held = new RecordResourceProducingMacro(main.Uid, 0, 0f, 0f);
                player.ResourceProducing.Add(held);
            }
            float real = Math.Max(0f, Math.Min(value, gold ? property.GoldCapacity - held.Gold : property.ManaCapacity - held.Energy));
            held.Gold += gold ? real : 0f;
            held.Energy += gold ? 0f : real;
            value -= real;
        }
        RecordResourceProducingMacro storage = Storage(player, gold ? 6 : 7);
        if (storage != null && gold)
        {
            storage.Gold += value;
        }
        else if (storage != null)
        {
            storage.Energy += value;
        }
    }

    /// <summary>
    /// Fame, where the HUD and the rank boards read it.
    /// </summary>
    private static void AddFame(PlayerVillage player, int fame)
    {
        player.Fame += fame;
        player.RoleRecord.PlayerFame = player.Fame;
    }

    /// <summary>
    /// The player a search finds: another player than the searcher, else the neighbour.
    /// </summary>
    private PlayerVillage Opponent(PlayerVillage player)
    {
        List<PlayerVillage> others = new List<PlayerVillage>(_playerById.Values);
        others.RemoveAll(p => p == player || p == _target);
        return others.Count > 0 ? others[_random.Next(others.Count)] : _target;
    }

    /// <summary>
    /// What a battle's target may drop: one rule of the table's drop rules, drawn by weight, on the
    /// town hall (the rule's ID is what drops: an item, or an equipment name).
    /// </summary>
    private DropEntityMacro[] Drops(PlayerVillage target)
    {
        List<DropRules> rules = Tables().DropRulesData.DropRulesList;
        RecordBuildingInfoMacro main = target.Buildings.Find(b => b.BuildingType == (byte)BuildingType.Main);
        int roll = 0;
        rules.ForEach(r => roll += r.Weight);
        if (main == null || roll <= 0)
        {
            return new DropEntityMacro[0];
        }
        roll = _random.Next(roll);
        DropRules rule = rules.Find(r => (roll -= r.Weight) < 0);
        return new[] { new DropEntityMacro(main.Uid, (int)rule.Type, rule.ID) };
    }

    /// <summary>
    /// After a won battle, the drops of the buildings it destroyed wait for the attacker as the
    /// battle's: items in the drop list, equipment among the pending pieces.
    /// </summary>
    private static void KeepDrops(PlayerVillage player, DropEntityMacro[] drops, DamagedBuildingMacro[] damaged, List<AbstractNetMessage> reply)
    {
        const int Attack = (int)ItemBagManager.ItemSourceType.Attack;
        foreach (DropEntityMacro drop in drops)
        {
            if (!Array.Exists(damaged ?? new DamagedBuildingMacro[0], b => b.Uid == drop.BuildingId && b.CurHp <= 0))
            {
                continue;
            }
            if (drop.DropType == (int)DropRuleType.Equip)
            {
                reply.Add(new GcUpdateUntreatedEquipmentByType((byte)Attack, new[] { AddUntreatedEquip(player, drop.DropId) }));
            }
            else
            {
                player.UntreatedItems.Add(new UntreatedItemListMacro(Attack, drop.DropId));
                reply.Add(new GcUntreatedItemList(player.UntreatedItems.ToArray()));
            }
        }
    }

    /// <summary>
    /// A search's gold, as BattleLogManager.GetMatchCost reckons it from the town hall's level.
    /// </summary>
    private static int MatchCost(PlayerVillage player)
    {
        RoleProperty role = Tables().RolePropertyData.GetPropertyByKeyName(1);
        RecordBuildingInfoMacro main = player.Buildings.Find(b => b.BuildingType == (byte)BuildingType.Main);
        int level = main == null ? 1 : main.Level;
        float cost = level == 1 ? role.PVPSearchCostInitial : (float)(role.PVPSearchCostDelta * Math.Pow(level - 1, 1.75)
            - role.PVPSearchCostDelta * Math.Pow(level - 2, 0.5) + role.PVPSearchCostInitial);
        float rest = cost % 10;
        cost -= rest;
        if (rest >= 5)
        {
            cost += 10;
        }
        return (int)Math.Round(cost);
    }

    /// <summary>
    /// Takes the troops dropped in a battle out of the camps.
    /// </summary>
    private static void SpendTroops(PlayerVillage player, DropedTroopInfoMacro[] dropped)
    {
        foreach (DropedTroopInfoMacro troop in dropped ?? new DropedTroopInfoMacro[0])
        {
            int left = troop.Number;
            foreach (RecordTroopProducedMacro camp in player.TroopProduced)
            {
                for (int i = 0; left > 0 && i < camp.TroopTypeList.Length && i < camp.TroopNumList.Length; i++)
                {
                    if (camp.TroopTypeList[i].Value == troop.Type)
                    {
                        int real = Math.Min(left, camp.TroopNumList[i].Value);
                        camp.TroopNumList[i].Value -= real;
                        left -= real;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The hero a battle dropped comes home as it left it: its level, experience, life (healing
    /// from the time the report gives) and skills.
    /// </summary>
    private static void KeepHero(PlayerVillage player, DropedHeroInfoMacro dropped)
    {
        RecordHeroInfoMacro hero = dropped == null ? null
            : Array.Find(player.RoleRecord.HeroInfoList ?? new RecordHeroInfoMacro[0], h => h.HeroName == dropped.Type);
        if (hero != null)
        {
            hero.Level = dropped.Level;
            hero.CurrentExp = dropped.Exp;
            hero.Life = dropped.Life;
            hero.StartCureTime = dropped.StartCureTime;
            hero.HeroSkillList = dropped.HeroSkillArray ?? hero.HeroSkillList;
        }
    }

    private static float Held(PlayerVillage player, bool gold)
    {
        float held = 0f;
        Holders(player, gold).ForEach(h => held += gold ? h.Gold : h.Energy);
        return held;
    }

    /// <summary>
    /// Takes a price as the client's ResourceManager.Cost does: gold and mana from the town hall
    /// first, then from each storage in turn; crystals and souls from the role. A negative price
    /// gives it back.
    /// </summary>
    private static void Pay(PlayerVillage player, CostType costType, float cost)
    {
        if (costType == CostType.Crystal)
        {
            player.RoleRecord.Crystal -= (int)cost;
            return;
        }
        if (costType == CostType.Soul)
        {
            player.BattleSoul = Math.Max(0, player.BattleSoul - (int)cost);
            return;
        }
        if (cost < 0)
        {
            Gain(player, costType == CostType.Gold, -cost);
            return;
        }
        foreach (RecordResourceProducingMacro held in Holders(player, costType == CostType.Gold))
        {
            float real = Math.Min(cost, costType == CostType.Gold ? held.Gold : held.Energy);
            held.Gold -= costType == CostType.Gold ? real : 0f;
            held.Energy -= costType == CostType.Gold ? 0f : real;
            cost -= real;
        }
    }

    /// <summary>
    /// Puts gold or mana in as ResourceManager.AddGold does: the town hall first, then each storage
    /// up to its capacity in the table. Returns what did not fit.
    /// </summary>
    private static float Gain(PlayerVillage player, bool gold, float value)
    {
        foreach (RecordResourceProducingMacro held in Holders(player, gold))
        {
            float real = Math.Max(0f, Math.Min(value, Capacity(player.FindBuilding(held.Uid), gold) - (gold ? held.Gold : held.Energy)));
            held.Gold += gold ? real : 0f;
            held.Energy += gold ? 0f : real;
            value -= real;
        }
        return value;
    }

    /// <summary>
    /// The records that hold gold (or mana): the town hall's, then each storage's.
    /// </summary>
    private static List<RecordResourceProducingMacro> Holders(PlayerVillage player, bool gold)
    {
        List<RecordResourceProducingMacro> holders = new List<RecordResourceProducingMacro>();
        foreach (RecordBuildingInfoMacro building in player.Buildings)
        {
            if (building.BuildingType == (byte)BuildingType.Main || building.BuildingType == (byte)(gold ? BuildingType.GoldStorage : BuildingType.ManaStorage))
            {
                RecordResourceProducingMacro held = player.ResourceProducing.Find(r => r.Uid == building.Uid);
                if (held == null)
                {
                    held = new RecordResourceProducingMacro(building.Uid, 0, 0f, 0f);
                    player.ResourceProducing.Add(held);
                }
                if (building.BuildingType == (byte)BuildingType.Main)
                {
                    holders.Insert(0, held);
                }
                else
                {
                    holders.Add(held);
                }
            }
        }
        return holders;
    }

    private static float Capacity(RecordBuildingInfoMacro building, bool gold)
    {
        int level = Math.Max(1, (int)building.Level);
        if (building.BuildingType == (byte)BuildingType.Main)
        {
            MainBuildingProperty main = Tables().MainBuildingPropertyData.GetPropertyByKeyName(level);
            return gold ? main.GoldCapacity : main.ManaCapacity;
        }
        return gold ? Tables().GoldStoragePropertyData.GetPropertyByKeyName(level).GoldCapacity
            : Tables().ManaStoragePropertyData.GetPropertyByKeyName(level).ManaCapacity;
    }

    /// <summary>
    /// A gold mine's or mana source's record, as the client keeps it when its work starts or stops:
    /// what its level produced up to now (whole seconds, up to its capacity) is added to what it
    /// holds, and its clock set to from (milliseconds). During an upgrade its clock is the upgrade's
    /// end, so nothing is added then.
    /// </summary>
    private static void Produce(PlayerVillage player, RecordBuildingInfoMacro building, long now, long from)
    {
        RecordResourceProducingMacro produced = player.ResourceProducing.Find(r => r.Uid == building.Uid);
        if (produced == null || (building.BuildingType != (byte)BuildingType.GoldMine && building.BuildingType != (byte)BuildingType.ManaSource))
        {
            return;
        }
        long seconds = Math.Max(0L, (now - produced.LastCheckedTime) / 1000L);
        if (building.BuildingType == (byte)BuildingType.GoldMine && building.Level > 0)
        {
            GoldMineProperty row = Tables().GoldMinePropertyData.GetPropertyByKeyName(building.Level);
            produced.Gold = Math.Min(row.GoldCapacity, produced.Gold + row.ResourcePerHour / 3600f * seconds);
        }
        else if (building.Level > 0)
        {
            ManaSourceProperty row = Tables().ManaSourcePropertyData.GetPropertyByKeyName(building.Level);
            produced.Energy = Math.Min(row.ManaCapacity, produced.Energy + row.ResourcePerHour / 3600f * seconds);
        }
        produced.LastCheckedTime = from;
    }

    /// <summary>
    /// The crystals a trap bought filled costs, as BuildingTrap.BuildByCrystalCost reads them: its
    /// level-1 row's fills at the price of one.
    /// </summary>
    private static int TrapCrystals(RecordBuildingInfoMacro trap)
    {
        object data = typeof(DataManager).GetField((BuildingType)trap.BuildingType + "PropertyData").GetValue(Tables());
        object row = data.GetType().GetMethod("GetPropertyByKeyName").Invoke(data, new object[] { 1 });
        return (int)row.GetType().GetProperty("AutoFillCountMax").GetValue(row) * (int)row.GetType().GetProperty("FillOneCost").GetValue(row);
    }

    /// <summary>
    /// A building's upgrade is paid in its table currency, at the price of the next level's row
    /// of its own property table (UpgradingCostGold or UpgradingCostMana), as its class reads it.
    /// </summary>
    private static CostType UpgradeCostType(RecordBuildingInfoMacro building)
    {
        return Tables().BuildingDefinesData.GetPropertyByKeyName((BuildingType)building.BuildingType).CostType;
    }

    private static int UpgradeCost(RecordBuildingInfoMacro building)
    {
        BuildingType type = (BuildingType)building.BuildingType;
        object data = typeof(DataManager).GetField((type == BuildingType.Main ? "MainBuilding" : type.ToString()) + "PropertyData").GetValue(Tables());
        object row = data.GetType().GetMethod("GetPropertyByKeyName").Invoke(data, new object[] { building.Level + 1 });
        System.Reflection.FieldInfo cost = row == null ? null
            : row.GetType().GetField(UpgradeCostType(building) == CostType.Gold ? "UpgradingCostGold" : "UpgradingCostMana");
        return cost == null ? 0 : Convert.ToInt32(cost.GetValue(row));
    }

    /// <summary>
    /// A troop's row of its own table at a level, as the client's ResearchCenterManager reads it.
    /// </summary>
    private static TroopData TroopRow(int troopType, int level)
    {
        return new ResearchCenterManager(null).GetTroopData(troopType, level);
    }

    /// <summary>
    /// The research cost of the troop's next level, as BuildingResearchCenter reads it.
    /// </summary>
    private static int NextResearchCost(PlayerVillage player, int troopType)
    {
        RecordTroopInfoMacro troop = Array.Find(player.TroopTechnology.TroopInfoList, t => t.TroopType == troopType);
        return troop == null ? 0 : TroopRow(troopType, troop.TroopLevel + 1).ResearchCost;
    }

    private static RecordResourceProducingMacro Storage(PlayerVillage player, int storageType)
    {
        RecordBuildingInfoMacro storage = player.Buildings.Find(b => b.BuildingType == storageType);
        return storage == null ? null : player.ResourceProducing.Find(r => r.Uid == storage.Uid);
    }
}
