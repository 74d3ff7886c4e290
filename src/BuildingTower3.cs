/// <summary>
/// Specialises BuildingTower1 with stats from Tower3PropertyData and Tower3SizePropertyData,
/// leaving the base class's unit, freeze, buff and upgrade behaviour in place. The overrides fall
/// into three groups by the row they read. BuildingLevelNoneZero serves hit points, experience,
/// scale, shadow and position. BuildingLevel + 1 serves the upgrade requirement, gold and time.
/// BuildingLevel serves DpsBase, RangeBase, DamageType and TargetType. UpgradingCostMana, GetDps,
/// GetDamageType, Dps and Range are not overridden and come from BuildingTower1.
/// </summary>
internal class BuildingTower3 : BuildingTower1
{
    #region Main
    public BuildingTower3(Role role, TileMap tilemap, UnityEngine.Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {

    }
    #endregion
    #region Get Property

    /// <summary>
    /// The level cap is the Tower3 row count; inherited members that compare against LevelMax use
    /// this value.
    /// </summary>
    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower3PropertyData.Tower3PropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    /// <summary>
    /// Reads the row the upgrade would reach: at BuildingLevel 4 it reads row 5.
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold;
        }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }

    }

    /// <summary>
    /// Declared with the same name as the base method instead of overriding it, so the table it
    /// reads depends on the static type of the reference used to call it.
    /// </summary>
    public AutoGenerate.Data.Tower3Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(level);
    }

    /// <summary>
    /// The size properties below are declared in this class, so they bind to this Tower3 lookup.
    /// </summary>
    public AutoGenerate.Data.Tower3SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower3SizePropertyData.GetPropertyByKeyName(level);
    }

    //縮放量
    public override float ScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleX; }        
    }
    public override float ScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleY; }
    }

    //陰影縮放量
    public override float ShadowScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX; }
    }
    public override float ShadowScaleY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY; }
    }

    //陰影位移
    public override float ShadowPosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX; }
    }
    public override float ShadowPosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY; }
    }
    public override float ShadowPosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ; }
    }

    public override float PosX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosX; }
    }

    public override float PosY
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosY; }
    }

    public override float PosZ
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).PosZ; }
    }
    #endregion
    #region Public Function

    //DPS
    public override float DpsBase
    {
        get
        {
            // The table DPS at BuildingLevel without buffs; the inherited Dps reports the unit's
            // buffed value.
            return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel).Dps;
        }
    }

    public override float RangeBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel).Range;
        }
    }

    /// <summary>
    /// Level 0 is read as row 1, and levels past LevelMax as the last row: with 6 rows, GetRange(7)
    /// returns the range in row 6.
    /// </summary>
    public override float GetRange(int level)
    {
        if (level == 0)
            level = 1;

        if (level > LevelMax)
            level = LevelMax;

        return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(level).Range;

    }

    public override AutoGenerate.Type.DamageType DamageType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel).DamageType;
        }
    }

    public override AutoGenerate.Type.TargetType TargetType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevel).TargetType;
        }
    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.Tower3PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }

    #endregion
}
