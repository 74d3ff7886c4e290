/*
 * Turns a building type number into its BuildingDefines row and, through a switch, into the
 * matching building subclass, built with that row's build and block sizes. The other methods read
 * the same row or the main building property table. GetUnlockLevel walks main building levels
 * upward and asks LimitNum at each one. LimitNum fills in level 0 from the player's current main
 * building, then clamps the level to the table length. All table reads go through
 * CharacterDefineData.Instance.Manager, so that data has to be in place before any of these
 * methods are called.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Makes the building class of each building type from its BuildingDefines row, and answers the
/// table questions about a type: its size, how many the main building allows, when it unlocks.
/// </summary>
public static class BuildingFactory
{
    /// <summary>
    /// Returns null in two cases: the type has no defines row, or it has a row but no case in the
    /// switch. The raw int type is passed on unchanged to the constructor.
    /// </summary>
    public static BuildingBase CreateBuilding(Role role, TileMap tileMap, int type, Vector3 pos)
    {
        BuildingDefines define = GetBuildingDefines(type);
        // A missing row stops here before either size is read, so callers must be ready for null.
        if (define == null)
        {
            return null;
        }

        int buildSize = define.BuildSize;
        int blockSize = define.BlockSize;
        // Every case passes the same six arguments. A BuildingType with no case here falls through
        // to null, even when its table row exists.
        switch ((BuildingType)type)
        {
            case BuildingType.Main: return new BuildingMain(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.ResearchCenter: return new BuildingResearchCenter(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.AllianceCenter: return new BuildingAllianceCenter(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.GoldMine: return new BuildingGoldMine(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.ManaSource: return new BuildingManaSource(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.GoldStorage: return new BuildingGoldStorage(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.ManaStorage: return new BuildingManaStorage(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Barracks: return new BuildingBarracks(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Camp: return new BuildingCamp(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Shrine: return new BuildingShrine(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Wall: return new BuildingWall(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower1: return new BuildingTower1(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower2: return new BuildingTower2(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower3: return new BuildingTower3(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower4: return new BuildingTower4(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower5: return new BuildingTower5(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower6: return new BuildingTower6(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Tower7: return new BuildingTower7(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Trap: return new BuildingTrap(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.HeavyTrap: return new BuildingHeavyTrap(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.FogTrap: return new BuildingFogTrap(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.FrostTrap: return new BuildingFrostTrap(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.WorkerShack: return new BuildingWorkerShack(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.LuckyHouse: return new BuildingLuckyHouse(role, tileMap, pos, type, buildSize, blockSize);
            case BuildingType.Arena: return new BuildingArena(role, tileMap, pos, type, buildSize, blockSize);
        }
        return null;
    }

    public static BuildingDefines GetBuildingDefines(int type)
    {
        // The cast accepts any int, so an unknown number is simply used as a lookup key. Callers
        // in this class treat a null result as "no row".
        return CharacterDefineData.Instance.Manager.BuildingDefinesData.GetPropertyByKeyName((BuildingType)type);
    }

    public static int GetBuildingSize(int type)
    {
        BuildingDefines define = GetBuildingDefines(type);
        // An unknown type reports size 0 rather than null, so callers get a plain number either
        // way.
        return define != null ? define.BuildSize : 0;
    }

    /// <summary>
    /// The lowest main building level that allows one of the type; 0 when no level does.
    /// </summary>
    public static int GetUnlockLevel(int type)
    {
        // The row count is taken as the highest level, and the loop asks for keys 1 to Count.
        int levelMax = CharacterDefineData.Instance.Manager.MainBuildingPropertyData.MainBuildingPropertyList.Count;
        for (int level = 1; level <= levelMax; level++)
        {
            // Example: a type whose limit is 0 at levels 1 and 2 and 1 at level 3 returns 3.
            // Because the loop starts at 1, LimitNum never takes its level-0 branch here. The main
            // building returns 1, since LimitNum answers it before reading the table.
            if (LimitNum(type, level) > 0)
            {
                return level;
            }
        }
        return 0;
    }

    /// <summary>
    /// How many of the type the main building allows at a level; level 0 asks for the player's
    /// main building level (1 before there is one), and levels past the table read its last row.
    /// </summary>
    public static int LimitNum(int type, int level)
    {
        // The main building is answered before any table read: always 1, whatever the level or
        // table contents.
        if ((BuildingType)type == BuildingType.Main)
        {
            return 1;
        }

        // Negative levels take the same path as 0 and are replaced by the player's current level.
        if (level <= 0)
        {
            BuildingMain main = Level.Instance.PlayerRole.BuildingMain;
            level = main != null ? main.BuildingLevelNoneZero : 1;
        }
        int levelMax = CharacterDefineData.Instance.Manager.MainBuildingPropertyData.MainBuildingPropertyList.Count;
        // Example: with a 10-row table, level 14 reads row 10. With an empty table, levelMax is 0,
        // so any positive level becomes 0 and key 0 is looked up.
        if (level > levelMax)
        {
            level = levelMax;
        }

        MainBuildingProperty property = CharacterDefineData.Instance.Manager.MainBuildingPropertyData.GetPropertyByKeyName(level);
        if (property == null)
        {
            // A missing row for the level gives 0, the same answer as a type that is not allowed.
            // GetUnlockLevel then moves on to the next level.
            return 0;
        }

        // Types with no case here fall through to 0, so GetUnlockLevel reports them as never
        // unlocking.
        switch ((BuildingType)type)
        {
            case BuildingType.ResearchCenter: return property.ResearchCenterLimit;
            case BuildingType.AllianceCenter: return property.AllianceCenterLimit;
            case BuildingType.GoldMine: return property.GoldMineLimit;
            case BuildingType.ManaSource: return property.ManaSourceLimit;
            case BuildingType.GoldStorage: return property.GoldStorageLimit;
            case BuildingType.ManaStorage: return property.ManaStorageLimit;
            case BuildingType.Barracks: return property.BarracksLimit;
            case BuildingType.Camp: return property.CampLimit;
            case BuildingType.Shrine: return property.ShrineLimit;
            case BuildingType.Wall: return property.WallLimit;
            case BuildingType.Tower1: return property.Tower1Limit;
            case BuildingType.Tower2: return property.Tower2Limit;
            case BuildingType.Tower3: return property.Tower3Limit;
            case BuildingType.Tower4: return property.Tower4Limit;
            case BuildingType.Tower5: return property.Tower5Limit;
            case BuildingType.Tower6: return property.Tower6Limit;
            case BuildingType.Tower7: return property.Tower7Limit;
            case BuildingType.Trap: return property.TrapLimit;
            case BuildingType.HeavyTrap: return property.HeavyTrapLimit;
            case BuildingType.FogTrap: return property.FogTrapLimit;
            case BuildingType.FrostTrap: return property.FrostTrapLimit;
            case BuildingType.WorkerShack: return property.WorkerShackLimit;
            case BuildingType.LuckyHouse: return property.LuckyHouseLimit;
            case BuildingType.Arena: return property.ArenaLimit;
        }
        return 0;
    }
}
