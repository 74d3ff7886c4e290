/*
 * Fills the game's DataManager table by table with small generated rows, serializes it to the
 * CharacterDefineData file, then writes two stage maps beside it. Main calls one filler per area
 * in a fixed order; each builds rows through Row, which sets named columns by reflection through
 * Set and To and gives unset array fields empty arrays, while the level helpers add shared columns
 * with Set, which skips names a row type lacks. Battle must fill PVEConfigsData before Main reads
 * level 1's map name from it, and Stores reads the rune rows it added itself to make their items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AutoGenerate.Data;
using AutoGenerate.DataParserHelper;
using AutoGenerate.Type;
using UnityEngine;
using Utility;

/// <summary>
/// Makes the table file that CharacterDefineData loads: fills the game's own DataManager with the
/// fewest rows that let each job run and writes it with DataManager.SaveToStream.
/// Usage: TableMaker [folder]; the folder defaults to src/Resources. The stage map of the one PVE
/// level goes beside it, under MapData. Tables no present code reads stay empty.
/// </summary>
static class Program
{
    /// <summary>
    /// Runs the fillers, saves the table, then writes the maps; an unknown column or a failed write
    /// ends the run with an exception, not a nonzero return.
    /// </summary>
    static int Main(string[] args)
    {
        // A relative folder, the default included, resolves against the current working directory.
        string folder = args.Length > 0 ? args[0] : Path.Combine("src", "Resources");
        // The table file takes the name CharacterDefineData gives plus a .bytes extension.
        string file = Path.Combine(folder, CharacterDefineData.DataFileName + ".bytes");
        DataManager m = new DataManager();
        // Each filler adds rows to its own tables; only Battle has a reader later in Main, the PVE
        // row whose map name picks the first map file.
        Buildings(m);
        Troops(m);
        Heroes(m);
        Player(m);
        Stores(m);
        Battle(m);
        Tutorial(m);
        using (MemoryStream stream = new MemoryStream())
        {
            // Serializing into memory first means the file is written in one call, and only once
            // SaveToStream has returned.
            m.SaveToStream(stream);
            // GetFullPath gives the path a directory part even for a bare file name, whose
            // GetDirectoryName would be empty and make CreateDirectory throw.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllBytes(file, stream.ToArray());
            Console.WriteLine("wrote " + file + " (" + stream.Length + " bytes)");
        }
        // Battle's PVE row for level 1 names the map test_001, so this writes MapData/test_001.txt
        // under the folder.
        Map(Path.Combine(folder, "MapData", m.PVEConfigsData.GetPropertyByKeyName(1).MapName + ".txt"));
        // The tutorial's start map is the same stage, written a second time under its own name.
        Map(Path.Combine(folder, "MapData", "TutorialStart.txt"));
        return 0;
    }

    /// <summary>
    /// A row with the named fields or properties set. Arrays left unset become empty, because
    /// Serialize writes every array's length.
    /// </summary>
    static T Row<T>(params object[] values) where T : new()
    {
        // The new() constraint lets each table's row type be built empty before its columns are
        // set.
        T row = new T();
        // values alternates column name and value, so Row<TroopWorkerProperty>("Level", 1, "Life",
        // 50) makes two Set calls.
        for (int i = 0; i < values.Length; i += 2)
        {
            // An unknown name throws, naming the row type and column, so a misspelled column stops
            // the run instead of leaving that column at its default.
            if (!Set(row, (string)values[i], values[i + 1]))
            {
                throw new ArgumentException(typeof(T).Name + " has no " + values[i]);
            }
        }
        // Any public array field still null, whether never named or set to null, gets a
        // zero-length array of its element type.
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            if (field.FieldType.IsArray && field.GetValue(row) == null)
            {
                field.SetValue(row, Array.CreateInstance(field.FieldType.GetElementType(), 0));
            }
        }
        return row;
    }

    /// <summary>
    /// Sets one column on a row by name and reports whether the row type had it; Row throws on
    /// false, while Levels and Skill ignore it to share columns across tables.
    /// </summary>
    static bool Set(object row, string name, object value)
    {
        // Public fields are looked up first, then writable public properties; a read-only property
        // counts as missing.
        FieldInfo field = row.GetType().GetField(name);
        if (field != null)
        {
            field.SetValue(row, To(value, field.FieldType));
            return true;
        }
        PropertyInfo property = row.GetType().GetProperty(name);
        if (property != null && property.CanWrite)
        {
            property.SetValue(row, To(value, property.PropertyType));
            return true;
        }
        return false;
    }

    static object To(object value, Type type)
    {
        // Null and values already of the target type pass as they are; anything else goes through
        // Convert.ChangeType, so the boxed int 10 given for a float column becomes 10f, and a
        // value it cannot convert throws.
        return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
    }

    /// <summary>
    /// Levels 1 and 2 (or up to top) of a building: the upgrade cost goes to whichever resource
    /// the table names, and every level needs only a level-1 town hall, so a new village can build
    /// and upgrade.
    /// </summary>
    static void Levels<T>(List<T> list, Func<int, object[]> columns, int top = 2) where T : new()
    {
        // top is 2 unless given, as 3 for the gold storage.
        for (int level = 1; level <= top; level++)
        {
            // The table's own columns come first; the shared columns set below overwrite any of
            // the same name.
            T row = Row<T>(columns(level));
            Set(row, "Level", level);
            // Hitpoints run 400, 800, 1200 for levels 1 to 3; Exp below gives 5, 10, 15.
            Set(row, "Hitpoints", 400 * level);
            // All three cost columns are set and Set skips those the row type lacks: level 1 costs
            // 100, level 2 costs 500, level 3 costs 1000.
            foreach (string cost in new[] { "UpgradingCostGold", "UpgradingCostMana", "UpgradingCostCrystal" })
            {
                Set(row, cost, level == 1 ? 100 : 500 * (level - 1));
            }
            // Upgrade time follows the same shape: 10 at level 1, 60 at level 2, 120 at level 3.
            Set(row, "UpgradingTime", level == 1 ? 10 : 60 * (level - 1));
            Set(row, "MainBuildingLv", 1);
            Set(row, "Exp", 5 * level);
            list.Add(row);
        }
    }

    /// <summary>
    /// One size row per level at scale 1; top is kept equal to the matching Levels call, hence 3
    /// for the gold storage.
    /// </summary>
    static void Sizes<T>(List<T> list, int top = 2) where T : new()
    {
        for (int level = 1; level <= top; level++)
        {
            list.Add(Row<T>("Level", level, "ScaleX", 1f, "ScaleY", 1f, "ShadowScaleX", 1f, "ShadowScaleY", 1f));
        }
    }

    /// <summary>
    /// The column function for tables that need only the shared columns Levels sets.
    /// </summary>
    static object[] None(int level)
    {
        return new object[0];
    }

    static void Buildings(DataManager m)
    {
        // StoreOrder counts up from 1 across the building types in the order Enum.GetValues
        // returns them, which is by value.
        int order = 0;
        foreach (BuildingType type in Enum.GetValues(typeof(BuildingType)))
        {
            BuildingSort sort = BuildingSort.Military;
            // The ranges compare enum values, so the resource and defense groups are whatever
            // types fall between the named ends in value order.
            if (type == BuildingType.Main || (type >= BuildingType.GoldMine && type <= BuildingType.ManaStorage) || type == BuildingType.WorkerShack)
            {
                sort = BuildingSort.Resource;
            }
            else if (type >= BuildingType.Wall && type <= BuildingType.HeavyTrap || type == BuildingType.FogTrap || type == BuildingType.FrostTrap)
            {
                sort = BuildingSort.Defense;
            }
            // The four trap types share the 4-unit size below.
            bool trap = type == BuildingType.Trap || type == BuildingType.HeavyTrap || type == BuildingType.FogTrap || type == BuildingType.FrostTrap;
            // Sizes are in world units on the placing grid of SceneMapConfig.buildCellSize (4); the
            // block is the solid inner part.
            int size = type == BuildingType.Main || type == BuildingType.Camp || type == BuildingType.Arena ? 16
                : type == BuildingType.Wall || trap ? 4
                : type == BuildingType.WorkerShack || type == BuildingType.LuckyHouse || type == BuildingType.Tower1
                  || type == BuildingType.Tower3 || type == BuildingType.Tower4 ? 8 : 12;
            // The block is 4 units smaller than any build size above 4: Main 16 gives 12, a worker
            // shack 8 gives 4, a default 12 gives 8; a 4-unit wall or trap blocks all 4.
            int block = size > 4 ? size - 4 : size;
            // The worker shack alone costs crystals; defenses, the town hall, the alliance center
            // and the two mana buildings cost gold; everything else costs mana.
            CostType cost = type == BuildingType.WorkerShack ? CostType.Crystal
                : sort == BuildingSort.Defense || type == BuildingType.Main || type == BuildingType.AllianceCenter
                  || type == BuildingType.ManaSource || type == BuildingType.ManaStorage ? CostType.Gold : CostType.Mana;
            // Every type costs 100 and builds in 10; Target is Wall for walls, Defense for other
            // defenses, Resource for resource buildings and Empty otherwise, and only Tower7
            // shoots Frost_fly.
            m.BuildingDefinesData.BuildingDefinesList.Add(Row<BuildingDefines>(
                "BuildingType", type, "Sort", sort, "BuildSize", size, "BlockSize", block, "AnimationBaseName", type.ToString(),
                "RepairSpeed", 10, "Target", type == BuildingType.Wall ? Favorite.Wall
                  : sort == BuildingSort.Defense ? Favorite.Defense : sort == BuildingSort.Resource ? Favorite.Resource : Favorite.Empty,
                "BulletName", type == BuildingType.Tower7 ? BulletName.Frost_fly : BulletName.Arrow,
                "BuildingCost", 100, "CostType", cost, "BuildingTime", 10, "StoreOrder", ++order, "RuneSlotCount", 1));
        }

        // Town hall limits scale with level: two gold mines and 25 walls at level 1, four and 50
        // at level 2, while worker shacks stay at 2.
        Levels(m.MainBuildingPropertyData.MainBuildingPropertyList, level => new object[] {
            "GoldCapacity", 1000 * level, "ManaCapacity", 1000 * level, "ResearchCenterLimit", 1, "AllianceCenterLimit", 1,
            "GoldMineLimit", 2 * level, "ManaSourceLimit", 2 * level, "GoldStorageLimit", level, "ManaStorageLimit", level,
            "BarracksLimit", level, "CampLimit", level, "ShrineLimit", 1, "WallLimit", 25 * level,
            "Tower1Limit", level, "Tower2Limit", level, "Tower3Limit", level, "Tower4Limit", level, "Tower5Limit", level,
            "Tower6Limit", level, "Tower7Limit", level, "TrapLimit", 2 * level, "HeavyTrapLimit", level, "FogTrapLimit", level,
            "FrostTrapLimit", level, "WorkerShackLimit", 2, "LuckyHouseLimit", 1, "ArenaLimit", 1 });
        // None gives the research center only the shared columns.
        Levels(m.ResearchCenterPropertyData.ResearchCenterPropertyList, None);
        Levels(m.AllianceCenterPropertyData.AllianceCenterPropertyList, level => new object[] {
            "GoldCapacity", 500 * level, "ManaCapacity", 500 * level, "TroopCapacity", 10 * level });
        // A gold mine makes 200 gold an hour and holds 500 at level 1, 400 and 1000 at level 2;
        // the mana source mirrors it.
        Levels(m.GoldMinePropertyData.GoldMinePropertyList, level => new object[] { "ResourcePerHour", 200 * level, "GoldCapacity", 500 * level });
        Levels(m.ManaSourcePropertyData.ManaSourcePropertyList, level => new object[] { "ResourcePerHour", 200 * level, "ManaCapacity", 500 * level });
        // A gold storage's third level holds the Lucky House's gamble (ViewGamble.GambleCost, 50000).
        Levels(m.GoldStoragePropertyData.GoldStoragePropertyList, level => new object[] { "GoldCapacity", level < 3 ? 2000 * level : 50000 }, 3);
        // The mana storage keeps two levels, 2000 and 4000, unlike the gold storage's three.
        Levels(m.ManaStoragePropertyData.ManaStoragePropertyList, level => new object[] { "ManaCapacity", 2000 * level });
        Levels(m.BarracksPropertyData.BarracksPropertyList, level => new object[] { "QueueLength", 10 * level });
        Levels(m.CampPropertyData.CampPropertyList, level => new object[] { "TroopCapacity", 20 * level });
        Levels(m.ShrinePropertyData.ShrinePropertyList, level => new object[] { "HeroCapacity", level, "HealPerSecond", 5 * level });
        Levels(m.WallPropertyData.WallPropertyList, None);
        Levels(m.WorkerShackPropertyData.WorkerShackPropertyList, None);
        Levels(m.LuckyHousePropertyData.LuckyHousePropertyList, None);
        Levels(m.ArenaPropertyData.ArenaPropertyList, level => new object[] { "Capacity", 100 * level });

        // Ground-only single-target columns for Tower1: 20 DPS a level over range 28.
        Func<int, object[]> tower = level => new object[] {
            "TargetType", TargetType.Ground, "DamageType", DamageType.Single, "Dps", 20 * level, "Range", 28, "Radius", 0f,
            "AoeLimit", 1, "AttackPerSecond", 1f };
        // The same with a Rate column and both target types, shared by Tower2 and Tower5.
        Func<int, object[]> towerWithRate = level => new object[] {
            "TargetType", TargetType.Both, "DamageType", DamageType.Single, "Dps", 20 * level, "Range", 28, "Rate", 1, "Radius", 0f,
            "AoeLimit", 1, "AttackPerSecond", 1f };
        Levels(m.Tower1PropertyData.Tower1PropertyList, tower);
        Levels(m.Tower2PropertyData.Tower2PropertyList, towerWithRate);
        Levels(m.Tower3PropertyData.Tower3PropertyList, level => new object[] {
            "TargetType", TargetType.Air, "DamageType", DamageType.Single, "Dps", 30 * level, "Range", 32, "Rate", 1, "Radius", 0f,
            "AoeLimit", 1, "AttackPerSecond", 1f });
        // The area tower: 15 DPS a level, radius 6, up to 5 targets, one attack every two seconds.
        Levels(m.Tower4PropertyData.Tower4PropertyList, level => new object[] {
            "TargetType", TargetType.Ground, "DamageType", DamageType.Aoe, "Dps", 15 * level, "Range", 24, "Rate", 1, "Radius", 6f,
            "AoeLimit", 5, "AttackPerSecond", 0.5f });
        Levels(m.Tower5PropertyData.Tower5PropertyList, towerWithRate);
        // Tower6 and Tower7 set no TargetType or DamageType, so those columns keep their defaults;
        // Tower7 adds a 1-second PauseTime.
        Levels(m.Tower6PropertyData.Tower6PropertyList, level => new object[] {
            "Dps", 25 * level, "Range", 24, "Rate", 1, "Radius", 4f, "AoeLimit", 3, "AttackPerSecond", 0.5f });
        Levels(m.Tower7PropertyData.Tower7PropertyList, level => new object[] {
            "Dps", 10 * level, "Range", 24, "Rate", 1, "Radius", 4f, "AoeLimit", 3, "AttackPerSecond", 0.5f, "PauseTime", 1f });

        // Shared by three trap tables: 50 damage a level after 0.5 s, radius 6, up to 10 targets,
        // AutoFillCountMax 1 and FillOneCost 50.
        Func<int, object[]> trapColumns = level => new object[] {
            "TargetType", TargetType.Ground, "DamageType", DamageType.Aoe, "Damage", 50 * level, "Range", 4, "Radius", 6f,
            "Delay", 0.5f, "AoeLimit", 10, "AutoFillCountMax", 1, "FillOneCost", 50 };
        Levels(m.TrapPropertyData.TrapPropertyList, trapColumns);
        Levels(m.HeavyTrapPropertyData.HeavyTrapPropertyList, trapColumns);
        Levels(m.FogTrapPropertyData.FogTrapPropertyList, trapColumns);
        // The frost trap hits air and ground for 10 damage a level and adds a 2-second PauseTime.
        Levels(m.FrostTrapPropertyData.FrostTrapPropertyList, level => new object[] {
            "TargetType", TargetType.Both, "DamageType", DamageType.Aoe, "Damage", 10 * level, "Range", 4, "Radius", 6f,
            "Delay", 0.5f, "AoeLimit", 10, "AutoFillCountMax", 1, "FillOneCost", 50, "PauseTime", 2f });

        // Size rows for each building table above except the wall and the four traps, which get
        // none.
        Sizes(m.MainBuildingSizePropertyData.MainBuildingSizePropertyList);
        Sizes(m.ResearchCenterSizePropertyData.ResearchCenterSizePropertyList);
        Sizes(m.AllianceCenterSizePropertyData.AllianceCenterSizePropertyList);
        Sizes(m.GoldMineSizePropertyData.GoldMineSizePropertyList);
        Sizes(m.ManaSourceSizePropertyData.ManaSourceSizePropertyList);
        Sizes(m.GoldStorageSizePropertyData.GoldStorageSizePropertyList, 3);
        Sizes(m.ManaStorageSizePropertyData.ManaStorageSizePropertyList);
        Sizes(m.BarracksSizePropertyData.BarracksSizePropertyList);
        Sizes(m.CampSizePropertyData.CampSizePropertyList);
        Sizes(m.ShrineSizePropertyData.ShrineSizePropertyList);
        Sizes(m.Tower1SizePropertyData.Tower1SizePropertyList);
        Sizes(m.Tower2SizePropertyData.Tower2SizePropertyList);
        Sizes(m.Tower3SizePropertyData.Tower3SizePropertyList);
        Sizes(m.Tower4SizePropertyData.Tower4SizePropertyList);
        Sizes(m.Tower5SizePropertyData.Tower5SizePropertyList);
        Sizes(m.Tower6SizePropertyData.Tower6SizePropertyList);
        Sizes(m.Tower7SizePropertyData.Tower7SizePropertyList);
        Sizes(m.WorkerShackSizePropertyData.WorkerShackSizePropertyList);
        Sizes(m.LuckyHouseSizePropertyData.LuckyHouseSizePropertyList);
        Sizes(m.ArenaSizePropertyData.ArenaSizePropertyList);

        // Every obstacle type gets the same row: 8 units with a 4-unit block, 100 gold to remove
        // over 10.
        foreach (ObstacleType type in Enum.GetValues(typeof(ObstacleType)))
        {
            m.ObstacleDefinesData.ObstacleDefinesList.Add(Row<ObstacleDefines>(
                "ObstacleType", type, "ObstacleSize", 8, "BlockSize", 4, "CostType", CostType.Gold, "Cost", 100, "RemoveTime", 10));
        }
        // Decorations count their StoreOrder separately, again from 1.
        int adorningOrder = 0;
        foreach (AdorningType type in Enum.GetValues(typeof(AdorningType)))
        {
            // Decorations cost 500 gold each with a limit of 1; only LuckyBunny carries a buff,
            // LuckyEnhance at 0.1.
            m.AdorningDefinesData.AdorningDefinesList.Add(Row<AdorningDefines>(
                "AdorningType", type, "BuildingSize", 8, "BlockSize", 4, "CostType", CostType.Gold, "Cost", 500, "TextID", type.ToString(),
                "StoreOrder", ++adorningOrder, "Limit", 1, "BuffType", type == AdorningType.LuckyBunny ? BufType.LuckyEnhance : BufType.None,
                "BuffNum", type == AdorningType.LuckyBunny ? 0.1f : 0f));
        }
    }

    static void Troops(DataManager m)
    {
        // Only the nine names listed get a settings row, unlike the enum loops used for buildings.
        object[][] troops = {
            // name, housing, speed, range (world units), target, damage, favorite, self, scale
            new object[] { TroopName.Footman, 1, 20, 1f, TargetType.Ground, DamageType.Single, Favorite.Any, TargetType.Ground, UnitScale.Small },
            new object[] { TroopName.Sniper, 1, 24, 14f, TargetType.Both, DamageType.Single, Favorite.Any, TargetType.Ground, UnitScale.Small },
            new object[] { TroopName.Greed, 1, 32, 1f, TargetType.Ground, DamageType.Single, Favorite.Resource, TargetType.Ground, UnitScale.Small },
            new object[] { TroopName.Golem, 5, 12, 1f, TargetType.Ground, DamageType.Single, Favorite.Defense, TargetType.Ground, UnitScale.Large },
            new object[] { TroopName.Bomb, 2, 24, 1f, TargetType.Ground, DamageType.Aoe, Favorite.Wall, TargetType.Ground, UnitScale.Small },
            new object[] { TroopName.Tank, 5, 16, 16f, TargetType.Ground, DamageType.Aoe, Favorite.Defense, TargetType.Ground, UnitScale.Large },
            new object[] { TroopName.AirCraft, 4, 20, 12f, TargetType.Both, DamageType.Single, Favorite.Any, TargetType.Air, UnitScale.Small },
            new object[] { TroopName.Dragon, 20, 16, 12f, TargetType.Both, DamageType.Aoe, Favorite.Any, TargetType.Air, UnitScale.Large },
            new object[] { TroopName.Worker, 1, 20, 1f, TargetType.Ground, DamageType.Single, Favorite.Any, TargetType.Ground, UnitScale.Small },
        };
        foreach (object[] t in troops)
        {
            // t[1] to t[8] go to the columns in the tuple's order; every troop trains in 5 and
            // needs a level-1 barracks.
            m.AllTroopSettingsPropertyData.AllTroopSettingsPropertyList.Add(Row<AllTroopSettingsProperty>(
                "TroopName", t[0], "HousingSpace", t[1], "TrainingTime", 5, "Speed", t[2], "Range", t[3], "BarracksLevelRequired", 1,
                "TargetType", t[4], "DamageType", t[5], "Favorite", t[6], "BulletName", BulletName.Arrow, "TargetValue", 1,
                "TroopSelfType", t[7], "TroopUnitScale", t[8], "FavoriteAdvantage", 2f, "SizeAdjust", 1f));
        }
        // Each fighting troop gets two levels through Troop; the worker below gets one level with
        // only Life.
        Troop(m.TroopFootmanPropertyData.TroopFootmanPropertyList);
        Troop(m.TroopSniperPropertyData.TroopSniperPropertyList);
        Troop(m.TroopGreedPropertyData.TroopGreedPropertyList);
        Troop(m.TroopGolemPropertyData.TroopGolemPropertyList);
        Troop(m.TroopBombPropertyData.TroopBombPropertyList);
        Troop(m.TroopTankPropertyData.TroopTankPropertyList);
        Troop(m.TroopAircraftPropertyData.TroopAircraftPropertyList);
        Troop(m.TroopDragonPropertyData.TroopDragonPropertyList);
        m.TroopWorkerPropertyData.TroopWorkerPropertyList.Add(Row<TroopWorkerProperty>("Level", 1, "Life", 50));
    }

    static void Troop<T>(List<T> list) where T : new()
    {
        for (int level = 1; level <= 2; level++)
        {
            // Level 1 has 60 life and 10 damage per hit and costs 25 to train; level 2 doubles
            // each, while research stays at 500.
            list.Add(Row<T>("Level", level, "Life", 60 * level, "Dps", 10 * level, "DamagePerAttack", 10 * level, "AttackPerSecond", 1f,
                "TrainingCost", 25 * level, "ResearchCost", 500, "LaboratoryLevelRequired", 1, "ResearchTime", 60));
        }
    }

    static void Heroes(DataManager m)
    {
        // Skill pairs in the order of the hero tables below: Swordman, Priest, Mage, Ninja,
        // Hunter, Wizzard.
        string[][] skills = {
            new[] { "EnergyWave", "Command" }, new[] { "Guardian", "Teleport" }, new[] { "Frost", "Blizzard" },
            new[] { "Warp", "Refraction" }, new[] { "SummonPet", "Wild" }, new[] { "WaterElemental", "IceArmor" } };
        foreach (HeroName hero in Enum.GetValues(typeof(HeroName)))
        {
            // Swordman and Ninja fight in melee at range 3 on ground targets; the others reach 14
            // and hit both.
            bool ranged = hero != HeroName.Swordman && hero != HeroName.Ninja;
            // The pair is picked by the hero's value minus one, so each HeroName value has to lie
            // from 1 to 6 or the index throws.
            m.AllHeroSettingsPropertyData.AllHeroSettingsPropertyList.Add(Row<AllHeroSettingsProperty>(
                "HeroName", hero, "HeroSkills", skills[(int)hero - 1], "HireCostType", CostType.Gold, "HireCost", 1000,
                "Range", ranged ? 14f : 3f, "ShrineLevelRequired", 1, "TargetType", ranged ? TargetType.Both : TargetType.Ground,
                "DamageType", DamageType.Single, "Favorite", Favorite.Any, "BulletName", BulletName.Arrow, "TargetValue", 2,
                "HeroSelfType", TargetType.Ground, "TextID", "HERO_" + hero.ToString().ToUpper(), "HeroUnitScale", UnitScale.Small,
                "FavoriteAdvantage", 1f, "SizeAdjust", 1f));
        }
        Hero(m.HeroSwordmanPropertyData.HeroSwordmanPropertyList);
        Hero(m.HeroPriestPropertyData.HeroPriestPropertyList);
        Hero(m.HeroMagePropertyData.HeroMagePropertyList);
        Hero(m.HeroNinjaPropertyData.HeroNinjaPropertyList);
        Hero(m.HeroHunterPropertyData.HeroHunterPropertyList);
        Hero(m.HeroWizzardPropertyData.HeroWizzardPropertyList);

        // Skill adds two levels of each; the columns double at level 2, e.g. EnergyWave's damage
        // 50 then 100.
        Skill(m.SwordmanSkillEnergyWavePropertyData.SwordmanSkillEnergyWavePropertyList, level => new object[] {
            "Damage", 50 * level, "AttackDistance", 20, "Width", 8, "WaveSpeed", 10 });
        Skill(m.SwordmanSkillCommandPropertyData.SwordmanSkillCommandPropertyList, level => new object[] {
            "CastDistance", 20, "AddTroopHP", 0.1f * level });
        // The guardian lowers damage by 0.2 at level 1 and 0.4 at level 2 inside radius 12 for 5.
        Skill(m.PriestSkillGuardianPropertyData.PriestSkillGuardianPropertyList, level => new object[] {
            "LastTime", 5, "GuardianRadius", 12, "DecreaseDamage", 0.2f * level });
        Skill(m.PriestSkillTeleportPropertyData.PriestSkillTeleportPropertyList, level => new object[] { "DeployRange", 12 });
        Skill(m.MageSkillFrostPropertyData.MageSkillFrostPropertyList, level => new object[] { "FrostTime", 2 * level, "CastDistance", 24 });
        Skill(m.MageSkillBlizzardPropertyData.MageSkillBlizzardPropertyList, level => new object[] {
            "DamagePerWave", 20 * level, "CastDistance", 24, "AttackRadius", 8, "WaveNumber", 3, "TimeInterval", 0.5f });
        Skill(m.NinjaSkillWarpPropertyData.NinjaSkillWarpPropertyList, level => new object[] { "WarpDistance", 20 * level });
        Skill(m.NinjaSkillRefractionPropertyData.NinjaSkillRefractionPropertyList, level => new object[] {
            "AddDps", 0.1f * level, "ShieldNumber", 1, "LastTime", 5 });
        // PetLevel follows the skill level, matching the two rows each pet table gets below.
        Skill(m.HunterSkillSummonPetPropertyData.HunterSkillSummonPetPropertyList, level => new object[] { "PetName", PetName.Boar, "PetLevel", level });
        Skill(m.HunterSkillWildPropertyData.HunterSkillWildPropertyList, level => new object[] {
            "AddHP", 0.1f * level, "AddDamagePerAttack", 5 * level, "AddAttackSpeed", 0.1f, "LastTime", 5 });
        Skill(m.WizzardSkillWaterElementalPropertyData.WizzardSkillWaterElementalPropertyList, level => new object[] { "PetName", PetName.Water, "PetLevel", level });
        Skill(m.WizzardSkillIceArmorPropertyData.WizzardSkillIceArmorPropertyList, level => new object[] {
            "ResistFrozen", 0.5f, "BlastDamage", 20f * level, "AbsorbDamage", 50f * level, "ExplodeCoef", 1f, "ExplodeRange", 8f, "LastTime", 5 });

        foreach (PetName pet in Enum.GetValues(typeof(PetName)))
        {
            // Only the water pet attacks from range 12; the others reach 1.
            m.AllPetPropertyData.AllPetPropertyList.Add(Row<AllPetProperty>(
                "PetName", pet, "SelfTargetType", TargetType.Ground, "Range", pet == PetName.Water ? 12f : 1f, "TargetType", TargetType.Ground,
                "DamageType", DamageType.Single, "Favorite", Favorite.Any, "BulletName", BulletName.Frost_fly, "TargetValue", 1,
                "PetUnitScale", UnitScale.Small, "SizeAdjust", 1f));
        }
        // Pets get two levels each: the boar has 100 and 200 life, the water pet 80 and 160 with
        // FrostRate 0.2 for a 1-second frost.
        for (int level = 1; level <= 2; level++)
        {
            m.PetBoarPropertyData.PetBoarPropertyList.Add(Row<PetBoarProperty>(
                "Level", level, "Speed", 24, "Life", 100 * level, "DamagePerAttack", 10 * level, "AttackPerSecond", 1f, "LiveTime", 20));
            m.PetWaterPropertyData.PetWaterPropertyList.Add(Row<PetWaterProperty>(
                "Level", level, "Speed", 16, "Life", 80 * level, "DamagePerAttack", 8 * level, "AttackPerSecond", 1f, "LiveTime", 20,
                "FrostRate", 0.2f, "FrostTime", 1f));
        }
    }

    /// <summary>
    /// Two levels of a hero. CuringSpeed is the share of its life healed a second: a hurt hero
    /// takes minutes to heal, so the paid heal can be offered meanwhile.
    /// </summary>
    static void Hero<T>(List<T> list) where T : new()
    {
        for (int level = 1; level <= 2; level++)
        {
            // Level 1 heals 0.002 of its life a second, so from nothing a full heal takes 1 /
            // 0.002 = 500 seconds, about eight minutes, at either level.
            list.Add(Row<T>("Level", level, "HeroTitle", level == 1 ? HeroTitle.Novice : HeroTitle.Veteran, "Life", 500 * level,
                "DamagePerAttack", 30 * level, "AttackPerSecond", 1f, "Exp", 100 * level, "Speed", 20, "CuringSpeed", 0.002f));
        }
    }

    static void Skill<T>(List<T> list, Func<int, object[]> columns) where T : new()
    {
        for (int level = 1; level <= 2; level++)
        {
            // Each skill row takes its own columns first and then the shared ones: one use, 60 to
            // recharge and 10 of battle cooldown.
            T row = Row<T>(columns(level));
            Set(row, "Level", level);
            Set(row, "Number", 1);
            Set(row, "RechargeTime", 60);
            Set(row, "BattlefieldCoolDown", 10);
            list.Add(row);
        }
    }

    static void Player(DataManager m)
    {
        // InventoryMin 20 and InventoryMax 21 match the bag's first size row and the expansion
        // token row with ID 21 in Stores.
        m.RolePropertyData.RolePropertyList.Add(Row<RoleProperty>(
            "Id", PropertyType.HeroExpRatioSoldierYield, "InventoryMin", 20, "InventoryMax", 21, "PVPSearchCostInitial", 50,
            "PVPSearchCostDelta", 10, "ExpRatioHeroYield", 0.1f, "ExpRatioSoldierYield", 0.1f));
        // Player levels 1 to 3 need 100, 200 and 300 experience.
        for (int level = 1; level <= 3; level++)
        {
            m.PlayerLevelInfoData.PlayerLevelInfoList.Add(Row<PlayerLevelInfo>("Level", level, "Exp", 100 * level));
        }
        // VIP level 0 needs no points and adds nothing; level 1 needs 100 points.
        for (int level = 0; level <= 1; level++)
        {
            m.VipAffectContentData.VipAffectContentList.Add(Row<VipAffectContent>(
                "Level", level, "Points", 100 * level, "LuckyEnhance", level, "BonusPointsForLoginPerDay", 10 * level,
                "PenaltyPointsForExpirePerDay", 5 * level));
        }
        // The 30-day VIP item gives back 10 crystals a day, the 300 that the Vip1 store pack
        // lists.
        m.VipItemData.VipItemList.Add(Row<VipItem>("Id", 1, "PeriodDay", 30, "Cost", 300, "BackCrystalPerDay", 10, "BackCycleDay", 1,
            "BonusPointsForBought", 100));
        m.PlayerTitleBaseData.PlayerTitleBaseList.Add(Row<PlayerTitleBase>(
            "Id", 1, "Type", PlayerTitleType._Default_, "MultiLanguage", "TITLE_1", "TitleColor", "ffffff"));
        m.AchievementDefineData.AchievementDefineList.Add(Row<AchievementDefine>(
            "Id", AchievementType.FirstVictory, "GroupId", 1, "PointValue", 10, "RewardType1", RewardType.Crystal, "RewardNum1", 10,
            "TriggerType", TriggerType.BattleWin, "RequirementType", "Any", "CompareType", CompareType.Greater, "CompareValue", 1));
        // Targets holds id 1, the target row added next: build one gold mine.
        m.CommonQuestDefineData.CommonQuestDefineList.Add(Row<CommonQuestDefine>(
            "Id", 1, "Activation", true, "QuestSortType", QuestSortType.Grow, "Targets", new[] { 1 }, "BonusGold", 100,
            "TitleId", "QUEST_1_TITLE", "DescriptionId", "QUEST_1_DESC"));
        m.CommonQuestTargetDefineData.CommonQuestTargetDefineList.Add(Row<CommonQuestTargetDefine>(
            "Id", 1, "QuestTriggerType", QuestTriggerType.BuildBuilding, "Target", "GoldMine", "TargetNum", 1));
        // A time-limited quest of a day (the server gives its start and end): collect gold.
        m.ActivityQuestDefineData.ActivityQuestDefineList.Add(Row<ActivityQuestDefine>(
            "Id", 1L, "Activation", true, "QuestSortType", QuestSortType.Grow, "StartTime", "", "PeriodTime", 24, "RepeatNum", 1,
            "MainBuildingLvLimitMin", 1, "MainBuildingLvLimitMax", 2, "Targets", new[] { 1 }, "BonusGold", 100, "BonusItems", "",
            "TitleId", "ACTIVITY_QUEST_1_TITLE", "DescriptionId", "ACTIVITY_QUEST_1_DESC"));
        // Its target row, id 1 as the activity quest's Targets names: collect 100 gold.
        m.ActivityQuestTargetDefineData.ActivityQuestTargetDefineList.Add(Row<ActivityQuestTargetDefine>(
            "Id", 1, "QuestTriggerType", QuestTriggerType.CollectResource, "Target", "Gold", "TargetNum", 100));
        // These columns are lower case, as the help row type names them.
        m.OptionHelpData.OptionHelpList.Add(Row<OptionHelp>("id", 1, "title", "HELP_1_TITLE", "description", "HELP_1_DESC"));
    }

    static void Stores(DataManager m)
    {
        // props and buffs are parallel: entry i of one goes with entry i of the other, each
        // costing 10 crystals for a rate of 2 over 3600.
        PayPropsType[] props = { PayPropsType.GoldProduceSpeed, PayPropsType.ManaProduceSpeed, PayPropsType.TrainingSpeed, PayPropsType.SkillRechargeSpeed };
        BufType[] buffs = { BufType.GoldProduceEnhance, BufType.ManaProduceEnhance, BufType.TrainingSpeedEnhance, BufType.SkillSpeedEnhance };
        for (int i = 0; i < props.Length; i++)
        {
            m.PayPropsDefinesData.PayPropsDefinesList.Add(Row<PayPropsDefines>(
                "PayPropsType", props[i], "CostType", CostType.Crystal, "Cost", 10, "StoreOrder", i + 1, "BuffType", buffs[i],
                "RateValue", 2f, "LimitTime", 3600));
        }
        // Crystals asked for missing resources: one per 100 gold or mana, one per 10 souls.
        foreach (TokenExchangeType type in Enum.GetValues(typeof(TokenExchangeType)))
        {
            m.TokenExchangeRulesPropertyData.TokenExchangeRulesPropertyList.Add(Row<TokenExchangeRulesProperty>(
                "TokenExchangeType", type, "CoefInitial", type == TokenExchangeType.Soul ? 0.1f : 0.01f, "CoefThreshold", 1000f));
        }
        // Shields 1 to 3 last 24, 48 and 72 with the same cooldowns and cost 100, 200 and 300.
        for (int id = 1; id <= 3; id++)
        {
            m.ShieldShopConfigData.ShieldShopConfigList.Add(Row<ShieldShopConfig>(
                "ID", id, "Length", 24f * id, "CoolDown", 24f * id, "Cost", 100 * id));
        }
        // Two gem packs of the default store, the crystal shop's first rows.
        for (int pack = 1; pack <= 2; pack++)
        {
            // Gem1 gives 500 gems for 6 and Gem2 1000 for 12 on the default platform.
            m.IAPConfigData.IAPConfigList.Add(Row<IAPConfig>(
                "type_id", "Gem" + pack, "product_platform", IAPChecker.DefaultIAPPlatform, "product_id", "gem_pack_" + pack,
                "gem", 500 * pack, "title", "IAP_GEM_" + pack, "pp_money", 6 * pack, "item_type", (int)IAPChecker.IAP_ITEM_TYPE.GEM,
                "item_param", string.Empty));
        }
        // A VIP pack of the same store, for the VIP item of the first row: its crystals are the
        // ones the item gives back over its period.
        m.IAPConfigData.IAPConfigList.Add(Row<IAPConfig>(
            "type_id", "Vip1", "product_platform", IAPChecker.DefaultIAPPlatform, "product_id", "vip_pack_1", "gem", 300,
            "title", "IAP_VIP_1", "pp_money", 30, "item_type", (int)IAPChecker.IAP_ITEM_TYPE.VIP, "item_param", "1"));
        // A rune's id is its kind*100+level (RuneManager.GetRuneProperty): a hero rune of two
        // levels, so one can be upgraded, and a building rune.
        for (int level = 1; level <= 2; level++)
        {
            // Ids 101 and 102 are the hero rune at levels 1 and 2, its parameter 0.1 then 0.2.
            m.RunePropertyData.RunePropertyList.Add(Row<RuneProperty>(
                "Id", 100 + level, "RuneName", "DpsBuff", "Level", level, "UseTarget", RuneUseTargetType.Hero,
                "EffectTarget", RuneEffectTargetType.Hero, "EffectType", RuneEffectType.DpsBuff, "Parameters", new[] { level == 1 ? "0.1" : "0.2" },
                "Icon", "DpsBuff", "Description", "RUNE_DPSBUFF"));
        }
        // Id 201 is the building rune's one level.
        m.RunePropertyData.RunePropertyList.Add(Row<RuneProperty>(
            "Id", 201, "RuneName", "HpBuff", "Level", 1, "UseTarget", RuneUseTargetType.Building, "EffectTarget", RuneEffectTargetType.Building,
            "EffectType", RuneEffectType.HpBuff, "Parameters", new[] { "0.1" }, "Icon", "HpBuff", "Description", "RUNE_HPBUFF"));
        // One rule takes a level-1 rune to level 2.
        m.RuneMakeRuleData.RuneMakeRuleList.Add(Row<RuneMakeRule>(
            "BaseRuneLevel", 1, "NextRuneLevel", 2, "RemoveCoseMana", 100, "RemoveCoseSoul", 10, "UpgradeCostMana", 100,
            "UpgradeCoseSoul", 10, "MinUpgradeCount", 2, "MaxUpgradeCount", 5, "MinSuccessRateDisplay", 0.2f,
            "MaxSuccessRateDisplay", 1f, "MinSuccessRateUse", 0.2f, "MaxSuccessRateUse", 1f));
        for (int slot = 0; slot < 3; slot++)
        {
            // Hero rune slots 0, 1 and 2 unlock at levels 1, 2 and 3 for 0, 100 and 200 souls.
            m.RuneHeroSlotUnlockData.RuneHeroSlotUnlockList.Add(Row<RuneHeroSlotUnlock>(
                "HeroRuneSlotId", slot, "UnlockLevel", slot + 1, "UnlockCoseSoul", 100 * slot));
        }
        // The rune store sells one level-1 rune for 50 gems.
        m.RuneStoreItemData.RuneStoreItemList.Add(Row<RuneStoreItem>("RuneStoreType", 1, "RuneLevel", 1, "RuneCount", 1, "GemCost", 50));
        // The HP potion takes item id 1, which the drop rule below names.
        m.ItemPropertyData.ItemPropertyList.Add(Row<ItemProperty>(
            "Id", 1, "ItemName", "ITEM_HP_POTION", "Type", ItemType.Consumable, "Icon", "HpPotion", "OverlayLimit", 99,
            "RelevanceType", ItemRelevaceType.HP_Potion, "Parameters", "0.5", "Description", "ITEM_HP_POTION_DESC", "Sort", 1));
        // What a battle's town hall drops (the server's drop rule, its ID the item): the potion.
        m.DropRulesData.DropRulesList.Add(Row<DropRules>("ID", 1, "Type", DropRuleType.Item, "Weight", 1));
        // Each rune is the item of the next id.
        foreach (RuneProperty rune in m.RunePropertyData.RunePropertyList)
        {
            // The name joins the rune's name in upper case and its level, e.g.
            // ITEM_RUNE_DPSBUFF_1.
            string name = "ITEM_RUNE_" + rune.RuneName.ToUpper() + "_" + rune.Level;
            // Ids continue after the potion: runes 101, 102 and 201 become items 2, 3 and 4, each
            // pointing back by RelevanceId.
            int id = m.ItemPropertyData.ItemPropertyList.Count + 1;
            m.ItemPropertyData.ItemPropertyList.Add(Row<ItemProperty>(
                "Id", id, "ItemName", name, "Type", ItemType.Material, "Icon", rune.Icon, "OverlayLimit", 99,
                "RelevanceType", ItemRelevaceType.Rune, "RelevanceId", rune.Id, "Description", name + "_DESC", "Sort", id));
        }
        // The bag starts at the first row's size and grows to the last; the inventory's one
        // expansion (RoleProperty InventoryMin to InventoryMax) is priced by the slot it adds.
        m.ItemBagExpandData.ItemBagExpandList.Add(Row<ItemBagExpand>("Slots", 20, "Price", 0));
        // The bag's second size row, 25 slots for 100.
        m.ItemBagExpandData.ItemBagExpandList.Add(Row<ItemBagExpand>("Slots", 25, "Price", 100));
        // ID 21 is InventoryMax, the slot the expansion adds, at 10 tokens.
        m.TokenExpandInventoryCapacityData.TokenExpandInventoryCapacityList.Add(Row<TokenExpandInventoryCapacity>("ID", 21, "ExpandTokenCost", 10));
        // The Lucky Charm gives luck (InventoryManager.AddationLuck), the other pieces DPS.
        foreach (EquipName equip in Enum.GetValues(typeof(EquipName)))
        {
            bool charm = equip == EquipName.LuckyCharm;
            // Only the Lucky Charm is a luck piece with AddLuck 5; the others get 10 hero DPS and
            // a null AddLuck.
            m.EquipPropertyData.EquipPropertyList.Add(Row<EquipProperty>(
                "EquipName", equip, "IconName", equip.ToString(), "EquipType", charm ? EquipType.AddLuckType : EquipType.AddDpsType,
                "HeroDps", charm ? 0f : 10f, "AddLuck", charm ? new[] { 5 } : null, "Weight", 1, "RequiredLevel", 1, "LevelMin", 1, "LevelMax", 2, "Quality", 1,
                "SkillPlusList", new EquipSkillPlus[0]));
        }
    }

    static void Battle(DataManager m)
    {
        // Arrows fly straight at 20, Frost_fly on an arc at 12.
        m.BulletPropertyData.BulletPropertyList.Add(Row<BulletProperty>("BulletName", BulletName.Arrow, "BulletSpeed", 20f, "BulletType", BulletType.Line));
        m.BulletPropertyData.BulletPropertyList.Add(Row<BulletProperty>("BulletName", BulletName.Frost_fly, "BulletSpeed", 12f, "BulletType", BulletType.Parabola));
        // The swordman's command flies as bullet 9 (SkillCommand.DoExec).
        m.BulletPropertyData.BulletPropertyList.Add(Row<BulletProperty>("BulletName", (BulletName)9, "BulletSpeed", 20f, "BulletType", BulletType.Line));
        // Five challenges with a 60-minute recovery, 10 crystals each, and 180 for an attack.
        m.ChallengeBaseConfigPropertyData.ChallengeBaseConfigPropertyList.Add(Row<ChallengeBaseConfigProperty>(
            "ID", 1, "MaxCount", 5, "RecoverMinute", 60, "CrystalCost", 10, "AttackTime", 180));
        m.ChallengeFameSettingData.ChallengeFameSettingList.Add(Row<ChallengeFameSetting>(
            "ID", (int)FameType.attack, "DestoryTarget", 1f, "FameChangeMin", 1, "DestoryUpperLimit", 1f));
        // The two sections meet with no gap: Bronze_1 covers fame 0 to 999 and King from 1000 up
        // to int.MaxValue.
        m.ChallengeSectionRulePropertyData.ChallengeSectionRulePropertyList.Add(Row<ChallengeSectionRuleProperty>(
            "OrderId", (int)ChallengeSectionType.Bronze_1, "SectionType", ChallengeSectionType.Bronze_1, "LimitFameFloor", 0,
            "LimitFameCeiling", 999, "BonusSoulLose", 1, "BonusSoulWin", 5));
        m.ChallengeSectionRulePropertyData.ChallengeSectionRulePropertyList.Add(Row<ChallengeSectionRuleProperty>(
            "OrderId", (int)ChallengeSectionType.King, "SectionType", ChallengeSectionType.King, "LimitFameFloor", 1000,
            "LimitFameCeiling", int.MaxValue, "BonusSoulLose", 2, "BonusSoulWin", 10));
        // Star bonuses for 0 to 3 stars: 0, 0.1, 0.2 and 0.3.
        for (int stars = 0; stars <= 3; stars++)
        {
            m.DestroyStarBonusSettingData.DestroyStarBonusSettingList.Add(Row<DestroyStarBonusSetting>("StartNum", stars, "BounsPercent", 0.1f * stars));
        }
        // Level 1's map name is what Main reads to name the map file.
        m.PVEConfigsData.PVEConfigsList.Add(Row<PVEConfigs>(
            "LevelID", 1, "MapName", "test_001", "levelIcon", "Level1", "GoldAddition", 1f, "EnergyAddition", 1f));
    }

    /// <summary>
    /// A tutorial of one event at login: a dialog in the event scene, the teaching army, the
    /// teaching battle (a free step of the battle, ended by the battle's end), then back in the
    /// village a pointer at the shop button and a gold reward.
    /// </summary>
    static void Tutorial(DataManager m)
    {
        // The login event begins with action 1.
        m.GameEventEditorEventData.GameEventEditorEventList.Add(Row<GameEventEditorEvent>(
            "EventID", 1, "EventStart", EventStartCondition.Login, "ConditionID", "", "EventStartActionID", 1));
        for (int id = 1; id <= 5; id++)
        {
            // Actions 1 to 5 chain each to the next and the fifth names 0; each ActionType equals
            // its id, which ties action n to the per-type row below whose ActionType is n.
            m.GameEventEditorActionData.GameEventEditorActionList.Add(Row<GameEventEditorAction>(
                "ActionID", id, "ActionType", id, "StartNextAction", id < 5 ? id + 1 : 0, "SaveActionID", id, "TipTextID", ""));
        }
        // Type 1, the dialog: one NPC line, head on the left, large box at the bottom.
        m.GameEventEditorDialogActionData.GameEventEditorDialogActionList.Add(Row<GameEventEditorDialogAction>(
            "ActionType", 1, "DialogHead", DialogHeadType.Npc, "DialogHeadPostion", AnchorPoint.Left, "DialogTextBoxType", TextBoxType.Dialog,
            "DialogTextBoxSize", TextBoxSize.Large, "TextBoxPostion", AnchorPoint.Bottom, "DialogTextID", new[] { "TUTORIAL_WELCOME" },
            "ShowHeads", new[] { "Npc" }));
        // Type 2, the army: ten level-1 footmen and a level-1 swordman with HeroSkillsNumber 1 and
        // 1.
        m.GameEventEditorInitTroopsData.GameEventEditorInitTroopsList.Add(Row<GameEventEditorInitTroops>(
            "ActionType", 2, "TroopsType", new[] { TroopName.Footman.ToString() }, "TroopsLV", new[] { 1 }, "TroopsNumber", new[] { 10 },
            "HeroType", HeroName.Swordman, "HeroLV", 1, "HeroSkillsNumber", new[] { 1, 1 }));
        // Type 3 hands control over in the attack state until the battle is won.
        m.GameEventEditorLoosenActionData.GameEventEditorLoosenActionList.Add(Row<GameEventEditorLoosenAction>(
            "ActionType", 3, "GameRuningState", GameRuningStateType.Attack, "FinishCondition", FinishConditionType.Win));
        // Type 4 points an arrow at the shop button and completes on a click.
        m.GameEventEditorOperationActionData.GameEventEditorOperationActionList.Add(Row<GameEventEditorOperationAction>(
            "ActionType", 4, "GameRuningState", GameRuningStateType.Building, "TipButton", TipButtonType.BtnShop,
            "TipArrowType", ArrowType.Arrow1, "TipArrowPostion", AnchorPoint.Top, "CompleteConditions", CompleteConditionsType.Click));
        // Type 5 rewards 100 gold.
        m.GameEventEditorRewardsActionData.GameEventEditorRewardsActionList.Add(Row<GameEventEditorRewardsAction>(
            "ActionType", 5, "RewardActionType", RewardType.Gold, "RewardNumber", 100));
    }

    /// <summary>
    /// The stage map in the chunks BuildingMap reads: the buildings, each a type byte and its
    /// record, then the sundries.
    /// </summary>
    static void Map(string file)
    {
        // Triples of type, x and z: the town hall at the center with four buildings 20 units off
        // along each axis.
        object[] buildings = {
            BuildingType.Main, 0f, 0f, BuildingType.GoldMine, -20f, 0f, BuildingType.ManaSource, 20f, 0f,
            BuildingType.GoldStorage, 0f, -20f, BuildingType.Tower1, 0f, 20f };
        using (MemoryStream stream = new MemoryStream())
        {
            // Each chunk is an int type and an int count before its entries.
            RecordHelper.WriteInt(stream, (int)BuildingMapTrunkType.Building);
            // 15 values in triples make 5 buildings.
            RecordHelper.WriteInt(stream, buildings.Length / 3);
            for (int i = 0; i < buildings.Length; i += 3)
            {
                // Every building is level 1 with 100 gold and 100 mana.
                BuildingRecord record = new BuildingRecord();
                // The boxed enum is unboxed as BuildingType before it narrows to a byte.
                record.buildingType = (byte)(BuildingType)buildings[i];
                record.level = 1;
                record.position = new Vector3((float)buildings[i + 1], 0f, (float)buildings[i + 2]);
                record.gold = 100f;
                record.mana = 100f;
                // As the chunk layout requires, the type byte precedes each serialized record.
                RecordHelper.WriteByte(stream, record.buildingType);
                record.Serialize(stream);
            }
            RecordHelper.WriteInt(stream, (int)BuildingMapTrunkType.Sundry);
            // The sundry chunk holds one obstacle of the first type at (24, 0, 24).
            RecordHelper.WriteInt(stream, 1);
            SundryRecord sundry = new SundryRecord();
            sundry.type = (byte)ObstacleType.Obstacle_1;
            sundry.position = new Vector3(24f, 0f, 24f);
            sundry.Serialize(stream);
            // Created as for the table file, since MapData may not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllBytes(file, stream.ToArray());
            Console.WriteLine("wrote " + file + " (" + stream.Length + " bytes)");
        }
    }
}
