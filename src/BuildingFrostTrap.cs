/*
 * Supplies a frost trap's stats by reading rows from the frost trap property table, keyed by
 * level. Upgrade figures (gold cost, time and required main building level) read the row for
 * BuildingLevel + 1. Hit points and base damage read BuildingLevelNoneZero. Range, damage type,
 * target type and refill values read the current BuildingLevel. The per-level getters clamp any
 * request above LevelMax to the last row, and every scale, shadow and position offset is fixed at
 * 0.
 */
using UnityEngine;
using AutoGenerate.Type;

class BuildingFrostTrap : BuildingTrap
{
    public BuildingFrostTrap(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
    : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }
    public AutoGenerate.Data.FrostTrapProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(level);
    }
    public override int UpgradeRequireMainLevel { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv; } }
    /// <summary>
    /// LevelMax is the row count of the table, and the per-level getters below use it as the
    /// highest key they will look up.
    /// </summary>
    public override int LevelMax { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.FrostTrapPropertyList.Count; } }

    protected override int GetHpMax { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; } }

    public override int UpgradingCostGold { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold; } }
    public override float ScaleX{ get { return 0; } }
    public override float ScaleY { get { return 0;  } }
    public override float ShadowScaleX { get { return 0; } }
    public override float ShadowScaleY { get { return 0; } }
    public override float ShadowPosX { get {  return 0; } }
    public override float ShadowPosY { get { return 0; } }
    public override float ShadowPosZ { get { return 0; } }
    public override float PosX { get { return 0; } }
    public override float PosY { get { return 0; } }
    public override float PosZ { get { return 0; } }

    public override int UpgradingCostMana { get { return 0; } }
    public override float DpsBase { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Damage; } }
    /// <summary>
    /// Levels above LevelMax are clamped, so with 5 rows GetDps(7) reads the damage of the level 5
    /// row.
    /// </summary>
    public override float GetDps(int level)
    {
        int realLevel = level;
        if (realLevel > LevelMax) realLevel = LevelMax;
        return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(realLevel).Damage;
    }

    /// <summary>
    /// The radius comes from the trap unit inherited from the base class, not from the property
    /// table.
    /// </summary>
    public float GetRadius()
    {
        return _trapUnit.Radius;
    }
    public override float RangeBase { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel).Range; } }
    /// <summary>
    /// Level 0 is raised to 1 before clamping. So GetRange(0) returns the level 1 range, and with 5
    /// rows GetRange(9) returns the level 5 range.
    /// </summary>
    public override float GetRange(int level)
    {
        if (level == 0) level = 1;
        if (level > LevelMax) level = LevelMax;
        return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(level).Range;
    }

    public override DamageType DamageType { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel).DamageType; } }
    public override DamageType GetDamageType(int level)
    {
        int realLevel = level;
        if (realLevel > LevelMax) realLevel = LevelMax;
        return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(realLevel).DamageType;
    }

    public override TargetType TargetType { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel).TargetType; } }
    public override int UpgradingTime { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; } }

    /// <summary>
    /// MaxFillCount and FillPerCost read the AutoFillCountMax and FillOneCost columns of the
    /// current level's row.
    /// </summary>
    public override int MaxFillCount { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel).AutoFillCountMax; } }

    public override int FillPerCost { get { return CharacterDefineData.Instance.Manager.FrostTrapPropertyData.GetPropertyByKeyName(BuildingLevel).FillOneCost; } }

}
