/*
 * Supplies the level-dependent stats of one tower building by reading the Tower5 tables held in
 * CharacterDefineData.Instance.Manager. Construction and all other behavior come from
 * BuildingTower1. Every overridden getter does a fresh table lookup keyed by a level number and
 * caches nothing, so values follow the building's level as soon as it changes. Three keys are
 * used: BuildingLevelNoneZero for hitpoints, size, placement and EXP; BuildingLevel for combat
 * stats; and BuildingLevel + 1 for next-upgrade requirements.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;

class BuildingTower5 : BuildingTower1
{
    /// <summary>
    /// Passes every argument unchanged to BuildingTower1; this class adds no fields and only
    /// overrides how level data is looked up.
    /// </summary>
    public BuildingTower5(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {

    }

    #region override property
    /// <summary>
    /// The row count of the Tower5 property list is taken as the top level, so adding a row to the
    /// table raises the cap without code changes. GetRange uses this value as its upper clamp.
    /// </summary>
    public override int LevelMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower5PropertyData.Tower5PropertyList.Count;
        }
    }
    protected override int GetHpMax
    {
        get
        {
            // Hitpoints share their level key with the size getters and EXP, so these values
            // always come from rows of the same level.
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return data.Hitpoints;
        }
    }
    public override int UpgradeRequireMainLevel
    {
        get
        {
            // Reads the row one above the current level, so at level 3 the main-building
            // requirement, gold cost and time all come from row 4, the figures for the coming
            // upgrade.
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.MainBuildingLv;
        }
    }
    public override int UpgradingCostGold
    {
        get
        {
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.UpgradingCostGold;
        }
    }
    public override int UpgradingTime
    {
        get
        {
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.UpgradingTime;
        }
    }
    /// <summary>
    /// Returns the raw row for any level with no clamping, unlike GetRange.
    /// </summary>
    public Tower5Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(level);
    }
    /// <summary>
    /// Size and placement values sit in a separate table from the stat rows but are keyed by the
    /// same level numbers.
    /// </summary>
    public Tower5SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower5SizePropertyData.GetPropertyByKeyName(level);
    }
    public override float ScaleX
    {
        get
        {
            // Each scale, shadow and position getter repeats this lookup, so reading all ten
            // placement values costs ten separate table lookups.
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ScaleX;
        }
    }
    public override float ScaleY
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ScaleY;
        }
    }
    public override float ShadowScaleX
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowScaleX;
        }
    }
    public override float ShadowScaleY
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowScaleY;
        }
    }
    public override float ShadowPosX
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosX;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosY;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosZ;
        }
    }
    public override float PosX
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosX;
        }
    }
    public override float PosY
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosY;
        }
    }
    public override float PosZ
    {
        get
        {
            Tower5SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosZ;
        }
    }
    public override float DpsBase
    {
        get
        {
            // Combat getters key on BuildingLevel itself rather than BuildingLevelNoneZero, so
            // their rows can differ from the one used for hitpoints.
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.Dps;
        }
    }
    public override float RangeBase
    {
        get
        {
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.Range;
        }
    }
    public override float GetRange(int level)
    {
        // Clamps the level into 1..LevelMax before the lookup. With 10 rows, GetRange(0) reads row
        // 1 and GetRange(12) reads row 10. Negative levels are not adjusted.
        if (level == 0)
            level = 1;
        if (level > LevelMax)
            level = LevelMax;
        Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(level);
        return data.Range;
    }
    public override DamageType DamageType
    {
        get
        {
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.DamageType;
        }
    }
    public override TargetType TargetType
    {
        get
        {
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.TargetType;
        }
    }
    public override int EXP
    {
        get
        {
            // EXP is read from the same level row as hitpoints.
            Tower5Property data = CharacterDefineData.Instance.Manager.Tower5PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return data.Exp;
        }
    }
    #endregion
}
