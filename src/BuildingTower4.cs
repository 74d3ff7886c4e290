/// <summary>
/// Specialises BuildingTower1 to read its level data from Tower4PropertyData and
/// Tower4SizePropertyData. Everything that involves the tower unit is inherited: its creation, the
/// freeze countdown, buff forwarding, upgrade syncing, and the live Dps and Range. Hit points,
/// experience, and the sprite, shadow and position offsets use the BuildingLevelNoneZero row. The
/// upgrade requirement, gold cost and time use the BuildingLevel + 1 row, and base DPS, range,
/// damage type and target type use the BuildingLevel row. UpgradingCostMana, GetDps and
/// GetDamageType have no override here.
/// </summary>
internal class BuildingTower4 : BuildingTower1
{

    #region Main
    public BuildingTower4(Role role, TileMap tilemap, UnityEngine.Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {

    }
    #endregion
    #region Get Property

    /// <summary>
    /// Row count of the Tower4 list; GetRange below and the inherited clamps compare against it.
    /// </summary>
    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower4PropertyData.Tower4PropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    /// <summary>
    /// Gold for reaching BuildingLevel + 1; with BuildingLevel 0 this reads row 1.
    /// </summary>
    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold;
        }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }

    }

    /// <summary>
    /// Non-virtual and hiding the base method of the same name, so a BuildingTower1-typed reference
    /// calls the Tower1 lookup instead.
    /// </summary>
    public AutoGenerate.Data.Tower4Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(level);
    }

    /// <summary>
    /// Every scale, shadow and position property in this class goes through this lookup at
    /// BuildingLevelNoneZero.
    /// </summary>
    public AutoGenerate.Data.Tower4SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower4SizePropertyData.GetPropertyByKeyName(level);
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
            return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel).Dps;
        }
    }

    /// <summary>
    /// The unbuffed table range for BuildingLevel; the inherited Range returns the unit's current
    /// value.
    /// </summary>
    public override float RangeBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel).Range;
        }
    }

    /// <summary>
    /// Clamps into the table: level 0 becomes 1, and anything above LevelMax becomes LevelMax, so
    /// with 5 rows GetRange(9) reads row 5.
    /// </summary>
    public override float GetRange(int level)
    {
        if (level == 0)
            level = 1;

        if (level > LevelMax)
            level = LevelMax;

        return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(level).Range;
    }

    public override AutoGenerate.Type.DamageType DamageType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel).DamageType;
        }
    }

    public override AutoGenerate.Type.TargetType TargetType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevel).TargetType;
        }
    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.Tower4PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }
    #endregion
}
