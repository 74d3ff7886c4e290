/*
 * Gives a second tower building its level-based stats by reading the Tower6 property and size
 * tables through CharacterDefineData.Instance.Manager. All other behavior and construction come
 * from BuildingTower1. No value is stored here: each getter looks its row up again on every read.
 * Hitpoints, size, placement and EXP use BuildingLevelNoneZero as the key, combat values use
 * BuildingLevel, and upgrade cost, time and main-building requirement use BuildingLevel + 1. The
 * class also declares three beat-back constants.
 */
using System;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;

class BuildingTower6 : BuildingTower1
{
    /// <summary>
    /// These three are compile-time constants, each 1f. Code in other assemblies that reads them
    /// keeps the value it was compiled with until it is rebuilt.
    /// </summary>
    public const float BeatBackRemove = 1f;
    public const float BeatBackVelocity = 1f;
    public const float BeatBackPauseAITime = 1f;

	/// <summary>
	/// Hands every argument straight to BuildingTower1 and adds no state.
	/// </summary>
	public BuildingTower6(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize,int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {

    }

    #region override property
	
    /// <summary>
    /// The top level equals the number of rows in the Tower6 property list, and GetRange clamps to
    /// it. A longer table therefore allows higher levels without code changes.
    /// </summary>
    public override int LevelMax
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower6PropertyData.Tower6PropertyList.Count;
        }
    }	
    protected override int GetHpMax
    {
        get
        {
            // Hitpoints come from the same level key as the size rows and EXP, so these stay
            // consistent with one another.
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return data.Hitpoints;
        }
    }
    public override int UpgradeRequireMainLevel
    {
        get
        {
            // Looks one level ahead: a level-5 tower shows the gold cost, time and main-building
            // level stored in row 6.
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.MainBuildingLv;
        }
    }
    public override int UpgradingCostGold
    {
        get
        {
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.UpgradingCostGold;
        }
    }
    public override int UpgradingTime
    {
        get
        {
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel + 1);
            return data.UpgradingTime;
        }
    }
    /// <summary>
    /// Fetches a row for any level as given, with none of the clamping that GetRange applies.
    /// </summary>
    public Tower6Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(level);
    }
    /// <summary>
    /// The size table is separate from the stat table but is indexed by the same level numbers.
    /// </summary>
    public Tower6SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower6SizePropertyData.GetPropertyByKeyName(level);
    }
    public override float ScaleX
    {
        get
        {
            // Every scale, shadow and position getter below repeats this same keyed lookup instead
            // of sharing one result.
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ScaleX;
        }
    }
    public override float ScaleY
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ScaleY;
        }
    }
    public override float ShadowScaleX
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowScaleX;
        }
    }
    public override float ShadowScaleY
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowScaleY;
        }
    }
    public override float ShadowPosX
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosX;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosY;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.ShadowPosZ;
        }
    }
    public override float PosX
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosX;
        }
    }
    public override float PosY
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosY;
        }
    }
    public override float PosZ
    {
        get
        {
            Tower6SizeProperty data = GetSizePropertyData(BuildingLevelNoneZero);
            return data.PosZ;
        }
    }
    public override float DpsBase
    {
        get
        {
            // Dps, range, damage type and target type are all keyed on BuildingLevel, not
            // BuildingLevelNoneZero.
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.Dps;
        }
    }
    public override float RangeBase
    {
        get
        {
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.Range;
        }
    }
    public override float GetRange(int level)
    {
        // Forces the level into 1..LevelMax. For example, with 8 rows, GetRange(0) reads row 1 and
        // GetRange(9) reads row 8. Values below zero pass through unchanged.
        if (level == 0)
            level = 1;
        if (level > LevelMax)
            level = LevelMax;
        Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(level);
        return data.Range;
    }
    public override DamageType DamageType
    {
        get
        {
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.DamageType;
        }
    }
    public override TargetType TargetType
    {
        get
        {
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevel);
            return data.TargetType;
        }
    }
    public override int EXP
    {
        get
        {
            // Uses the same level row as hitpoints.
            Tower6Property data = CharacterDefineData.Instance.Manager.Tower6PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero);
            return data.Exp;
        }
    }
	#endregion
}
