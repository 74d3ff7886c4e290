using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.DataParserHelper;
using AutoGenerate.Type;
using Message;

/// <summary>
/// One player's village as the stand-in server keeps it in memory: the lists that GcAllInfo
/// carries, changed by the messages the client sends. Seeded with a town hall, a few buildings,
/// resources, troops and a hero from the ids the table file holds.
/// </summary>
public class PlayerVillage
{
    public long PlayerId;
    public string PgId;
    public string NickName;
    public int Level = 1;
    public int Fame;
    public RoleRecordMacro RoleRecord;
    public List<RecordBuildingInfoMacro> Buildings = new List<RecordBuildingInfoMacro>();
    public List<RecordResourceProducingMacro> ResourceProducing = new List<RecordResourceProducingMacro>();
    public RecordTroopProducingMacro[] TroopProducing = new RecordTroopProducingMacro[0];
    public RecordTroopProducedMacro[] TroopProduced = new RecordTroopProducedMacro[0];
    public RecordTroopTechnologyMacro TroopTechnology;
    public List<RecordSundryMacro> Sundries = new List<RecordSundryMacro>();
    public List<RecordAdorningMacro> Adornings = new List<RecordAdorningMacro>();
    public List<RecordTrapInfoMacro> Traps = new List<RecordTrapInfoMacro>();
    //备份的布局，没备份过是null
    public RecordBuildingInfoMacro[] CopyBuildings;
    public RecordAdorningMacro[] CopyAdornings;
    public AllianceTroopMacro[] AllianceTroop = new AllianceTroopMacro[0];
    //护盾到期的时间，Unix毫秒
    public long ShieldEndTime;
    public long ShieldBuyCdEndTime;
    public int ItemBagSlotCount = 20;
    public int ChallengeCount = 5;
    public int BattleSoul;
    //竞技场打过的和赢了的场数，排行榜的胜率
    public int ChallengeBattles;
    public int ChallengeWins;
    //背包里的物品和还没处理的物品（战利品、买来的符文）
    public List<ItemMacro> Items = new List<ItemMacro>();
    public List<UntreatedItemListMacro> UntreatedItems = new List<UntreatedItemListMacro>();
    //还没处理的装备（战斗得到的）
    public List<UntreatedEquipMacro> UntreatedEquips = new List<UntreatedEquipMacro>();
    public Dictionary<int, QuestMacro> Quests = new Dictionary<int, QuestMacro>();
    //成就：解锁和进度，计数
    public List<AchievementMacro> Achievements = new List<AchievementMacro>();
    public AchievementDataMacro AchievementData;

    //布局改过还没备份
    public bool LayoutChanged;
    //新手引导的进度，没开始是null
    public EventMacro CurrentEvent;
    //障碍物：上次长出来的时间，下次登录要长出来的个数
    public long SundryGrownTime;
    public int SundryRefreshNum;
    //一块地最多的障碍物（新村子的数目，SceneBuilding.Load），每8小时长一个
    private const int MaxSundries = 25;
    private const long SundryGrowTime = 8 * 3600 * 1000L;

    public PlayerVillage(long playerId, string pgId, string nickName)
    {
        PlayerId = playerId;
        PgId = pgId;
        NickName = nickName;
        long now = GameService.Now();
        SundryGrownTime = now;

        // 装备栏从表里的最小格数开始，里面一把剑，带表里的属性
        RoleRecord = new RoleRecordMacro((int)playerId, 500, 0, 0, 1, 0f, 0f, 1, 20,
            new RecordHeroInfoMacro[] { NewHero(1) }, new RecordEquipmentInfoMacro[] { new RecordEquipmentInfoMacro(1, 1, EquipProperties(1)) },
            new RecordStageLevelInfoMacro[0], null);
        // 背包：表里的药水两瓶，符文三个，建筑符文一个
        Items.Add(new ItemMacro(1, 2));
        Items.Add(new ItemMacro(2, 3));
        Items.Add(new ItemMacro(4, 1));

        // 各占各的地（表里的边长：大本营和兵营16，小屋8，陷阱4，其他12），中间(32,20)一带空着放新建筑
        MainBuildingProperty main = GameService.Tables().MainBuildingPropertyData.GetPropertyByKeyName(1);
        AddBuilding((byte)BuildingType.Main, 1, 12f, 20f);
        AddBuilding((byte)BuildingType.GoldMine, 1, 34f, 6f);
        AddBuilding((byte)BuildingType.ManaSource, 1, 22f, 6f);
        AddBuilding((byte)BuildingType.GoldStorage, GoldStorageLevel(main), 10f, 34f);    // 和大本营一起装得下赌博的金币
        AddBuilding((byte)BuildingType.ManaStorage, 1, 22f, 34f);
        AddBuilding((byte)BuildingType.Barracks, 1, 34f, 34f);
        AddBuilding((byte)BuildingType.Camp, 1, 52f, 20f);
        AddBuilding((byte)BuildingType.Shrine, 1, 46f, 34f);
        AddBuilding((byte)BuildingType.WorkerShack, 1, 28f, 46f);
        AddBuilding((byte)BuildingType.Trap, 1, 52f, 6f);
        AddBuilding((byte)BuildingType.AllianceCenter, 0, 58f, 34f);    // 废墟
        if (main.LuckyHouseLimit > 0)
        {
            AddBuilding((byte)BuildingType.LuckyHouse, 1, 44f, 6f);
        }
        foreach (RecordBuildingInfoMacro building in Buildings)
        {
            if (building.BuildingType >= (byte)BuildingType.GoldMine && building.BuildingType <= (byte)BuildingType.ManaStorage)
            {
                float gold = building.BuildingType == (byte)BuildingType.GoldStorage ? 1000f : 0f;
                float energy = building.BuildingType == (byte)BuildingType.ManaStorage ? 1000f : 0f;
                ResourceProducing.Add(new RecordResourceProducingMacro(building.Uid, now, gold, energy));
            }
        }

        TroopProducing = new RecordTroopProducingMacro[] {
            new RecordTroopProducingMacro(UidOf(8), new RecordIntValueMacro[0], new RecordIntValueMacro[0], false, 0, now, 0) };
        TroopProduced = new RecordTroopProducedMacro[] {
            new RecordTroopProducedMacro(UidOf(9),
                new RecordIntValueMacro[] { new RecordIntValueMacro(1), new RecordIntValueMacro(2) },
                new RecordIntValueMacro[] { new RecordIntValueMacro(10), new RecordIntValueMacro(5) }) };
        List<RecordTroopInfoMacro> troops = new List<RecordTroopInfoMacro>();
        for (int type = 1; type <= 9; type++)
        {
            troops.Add(new RecordTroopInfoMacro(type, (byte)type, 1));
        }
        TroopTechnology = new RecordTroopTechnologyMacro(0, 0, now, troops.ToArray());

        Sundries.Add(new RecordSundryMacro(1, 1, 60f, 6f, 0, 0, 0));
        Sundries.Add(new RecordSundryMacro(2, 2, 2f, 44f, 0, 0, 0));
        Adornings.Add(new RecordAdorningMacro(1, 1, 58f, 46f));
        // 陷阱在一次防守里用掉了
        Traps.Add(new RecordTrapInfoMacro(UidOf(19), 0));
        // 表里的第一个任务：造一座金矿
        Quests[1] = new QuestMacro(1, false, null);
    }

    /// <summary>
    /// A level 1 hero with the life of its table's first level.
    /// </summary>
    //表里这件装备不为0的属性（客户端的EquipmentInfo只从记录的属性里读数值），顺序同EquipAttribute，运气取表里的最小值
    public static EquipmentPropertyMacro[] EquipProperties(int equipName)
    {
        EquipProperty row = GameService.Tables().EquipPropertyData.GetPropertyByKeyName((EquipName)equipName);
        float[] values = { row.HeroLife, row.HeroLifeP, row.HeroDps, row.HeroDpsP, row.TroopLife, row.TroopLifeP, row.TroopDps, row.TroopDpsP };
        List<EquipmentPropertyMacro> properties = new List<EquipmentPropertyMacro>();
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] != 0f)
            {
                properties.Add(new EquipmentPropertyMacro((int)EquipAttribute.HeroLife + i, values[i]));
            }
        }
        if (row.AddLuck.Length > 0)
        {
            properties.Add(new EquipmentPropertyMacro((int)EquipAttribute.AddLuck, row.AddLuck[0]));
        }
        return properties.ToArray();
    }

    public static RecordHeroInfoMacro NewHero(int heroName)
    {
        return new RecordHeroInfoMacro(HeroLife(heroName, 1), 0, 1, 0, heroName, -1, new HeroSkillInfoMacro[0], new HeroSlotInfoMarco[0]);
    }

    /// <summary>
    /// The full life of the hero at the level, from its own table (HeroBase.Life).
    /// </summary>
    public static int HeroLife(int heroName, int level)
    {
        object data = typeof(DataManager).GetField("Hero" + (HeroName)heroName + "PropertyData").GetValue(GameService.Tables());
        object row = data.GetType().GetMethod("GetPropertyByKeyName").Invoke(data, new object[] { level });
        return (int)row.GetType().GetProperty("Life").GetValue(row);
    }

    /// <summary>
    /// The lowest level of gold storage the town hall allows whose capacity, with the town hall's,
    /// holds the Lucky House's gamble; the highest allowed if none does.
    /// </summary>
    private static short GoldStorageLevel(MainBuildingProperty main)
    {
        short level = 1;
        foreach (GoldStorageProperty storage in GameService.Tables().GoldStoragePropertyData.GoldStoragePropertyList)
        {
            if (storage.MainBuildingLv <= main.Level)
            {
                level = (short)storage.Level;
                if (storage.GoldCapacity + main.GoldCapacity >= ViewGamble.GambleCost)
                {
                    break;
                }
            }
        }
        return level;
    }

    public void AddBuilding(byte type, short level, float x, float z)
    {
        Buildings.Add(new RecordBuildingInfoMacro(MaxUid(Buildings.ConvertAll(b => b.Uid)) + 1, type, level, x, z, 0, 0, 0, 0));
    }

    public RecordBuildingInfoMacro FindBuilding(int uid)
    {
        return Buildings.Find(b => b.Uid == uid);
    }

    private int UidOf(byte type)
    {
        return Buildings.Find(b => b.BuildingType == type).Uid;
    }

    private static int MaxUid(List<int> uids)
    {
        int max = 0;
        foreach (int uid in uids)
        {
            max = Math.Max(max, uid);
        }
        return max;
    }

    /// <summary>
    /// At a login: the obstacles grown since the last one, one each SundryGrowTime up to
    /// MaxSundries; the client places them (SceneBuilding.Load) and sends them back.
    /// </summary>
    public void GrowSundries()
    {
        long grown = (GameService.Now() - SundryGrownTime) / SundryGrowTime;
        SundryRefreshNum = (int)Math.Max(0, Math.Min(grown, MaxSundries - Sundries.Count));
        SundryGrownTime += grown * SundryGrowTime;
    }

    public GcAllInfo ToAllInfo()
    {
        return new GcAllInfo(NickName, SecondsLeft(ShieldEndTime), SecondsLeft(ShieldBuyCdEndTime), RoleRecord, Buildings.ToArray(),
            MaxUid(Buildings.ConvertAll(b => b.Uid)), ResourceProducing.ToArray(), TroopProducing, TroopProduced,
            TroopTechnology, Sundries.ToArray(), SundryRefreshNum, MaxUid(Sundries.ConvertAll(s => s.Uid)), AllianceTroop, CurrentEvent,
            Achievements.ToArray(), AchievementData, Adornings.ToArray(), MaxUid(Adornings.ConvertAll(a => a.Uid)),
            Traps.ToArray(), LayoutChanged, ChallengeCount, Now(), BattleSoul, 0);
    }

    public GcGetPlayerDetails ToPlayerDetails()
    {
        return new GcGetPlayerDetails(PlayerId, NickName, Level, 0, Fame, RoleRecord, Buildings.ToArray(),
            ResourceProducing.ToArray(), TroopProducing, TroopProduced, TroopTechnology, Sundries.ToArray(),
            AllianceTroop, Adornings.ToArray(), Traps.ToArray(), 0, string.Empty, 0, 0);
    }

    public static int SecondsLeft(long endTime)
    {
        return (int)Math.Max(0, (endTime - Now()) / 1000);
    }

    private static long Now()
    {
        return GameService.Now();
    }
}
