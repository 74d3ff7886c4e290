/*
 * Maps the level of a third tower building to the stats and sprite placement stored in the Tower7
 * property and size tables of CharacterDefineData.Instance.Manager. Construction and everything
 * else are inherited from BuildingTower1. Each getter performs its own lookup on every read, so
 * nothing has to be refreshed when the level changes. Hitpoints, size, placement and EXP are keyed
 * by BuildingLevelNoneZero, combat values by BuildingLevel, and next-upgrade figures by
 * BuildingLevel + 1.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;

class BuildingTower7 : BuildingTower1
{
    /// <summary>
    /// Forwards all arguments to BuildingTower1 without changing them.
    /// </summary>
    public BuildingTower7(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize,int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {

    }

    #region override property
    /// <summary>
    /// The highest level is the Tower7 property list's row count, which also caps GetRange. Adding
    /// table rows raises it with no code change.
    /// </summary>
    public override int LevelMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower7PropertyData.Tower7PropertyList.Count;
        }
    }
    protected override int GetHpMax
    {
        get
        {
            // Hitpoints share a level key with the size getters and EXP, so they always describe
            // the same level row.
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return data.Hitpoints;
        }
    }
    public override int UpgradeRequireMainLevel
    {
        get
        {
            // Takes the row after the current level: at level 1, the main-building requirement,
            // gold and time are read from row 2.
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.MainBuildingLv;
        }
    }
    public override int UpgradingCostGold
    {
        get
        {
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.UpgradingCostGold;
        }
    }
    public override int UpgradingTime
    {
        get
        {
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.UpgradingTime;
        }
    }
    /// <summary>
    /// Gives direct access to any level's row, with no clamping of the argument.
    /// </summary>
    public Tower7Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(level);
    }
    public override float ScaleX
    {
        get
        {
            // GetSizePropertyData is declared further down. Member order is irrelevant in C#, so
            // this call resolves regardless of where it appears.
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ScaleX;
        }
    }
    public override float ScaleY
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ScaleY;
        }
    }
    public override float ShadowScaleX
    {
        get
        {
            // Shadow, scale and position getters each do an independent lookup at the same level,
            // so reading all of them repeats the table search ten times.
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowScaleX;
        }
    }
    public override float ShadowScaleY
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowScaleY;
        }
    }
    public override float ShadowPosX
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosX;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosY;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosZ;
        }
    }
    public override float PosX
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosX;
        }
    }
    public override float PosY
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosY;
        }
    }
    public override float PosZ
    {
        get
        {
            Tower7SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosZ;
        }
    }
    /// <summary>
    /// Reads the size table, which is separate from the stat table but keyed by the same level
    /// numbers.
    /// </summary>
    public Tower7SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower7SizePropertyData.GetPropertyByKeyName(level);
    }
    public override float DpsBase
    {
        get
        {
            // Combat values are keyed on BuildingLevel directly, unlike hitpoints and size.
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.Dps;
        }
    }
    public override float RangeBase
    {
        get
        {
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.Range;
        }
    }
    public override float GetRange(int level)
    {
        // Limits the level to 1..LevelMax before looking it up. With 6 rows, GetRange(0) uses row
        // 1 and GetRange(7) uses row 6. Negative input is left as it is.
        if (level == 0)
            level = 1;
        if (level > LevelMax)
            level = LevelMax;
        Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(level);
        return data.Range;
    }
    public override DamageType DamageType
    {
        get
        {
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.DamageType;
        }
    }
    public override TargetType TargetType
    {
        get
        {
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.TargetType;
        }
    }
    public override int EXP
    {
        get
        {
            // Reads EXP from the same level row that hitpoints use.
            Tower7Property data = CharacterDefineData.Instance.Manager.Tower7PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return data.Exp;
        }
    }
    #endregion
}
