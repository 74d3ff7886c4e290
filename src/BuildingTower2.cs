/// <summary>
/// Specialises BuildingTower1 so that level stats come from Tower2PropertyData and
/// Tower2SizePropertyData instead of the Tower1 tables. Tower-unit creation, freezing, buffs,
/// upgrade syncing and the live Dps and Range values are inherited unchanged. UpgradingCostMana,
/// GetDps and GetDamageType are also inherited, because this class does not override them.
/// Current-building stats read the BuildingLevelNoneZero row, upgrade values read the BuildingLevel
/// + 1 row, and DpsBase, RangeBase, DamageType and TargetType read the BuildingLevel row.
/// </summary>
internal class BuildingTower2 : BuildingTower1
{
    public const float BeatBackVelocity = -0.1f;

    #region Main
    public BuildingTower2(Role role, TileMap tilemap, UnityEngine.Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }
    #endregion

    #region Get Property

    /// <summary>
    /// The cap is the Tower2 row count, and inherited methods that compare against LevelMax, such
    /// as GetDps and GetDamageType, now compare against this value.
    /// </summary>
    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower2PropertyData.Tower2PropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    /// <summary>
    /// Gold to reach the level after BuildingLevel; the mana cost stays at the inherited 0.
    /// </summary>
    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold;
        }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }

    }

    /// <summary>
    /// Hides BuildingTower1.GetPropertyData under the same name with a Tower2 return type instead
    /// of overriding it, so a call through a BuildingTower1 reference reaches the Tower1 version.
    /// </summary>
    public AutoGenerate.Data.Tower2Property GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(level);
    }

    /// <summary>
    /// The same hiding applies here; the size overrides in this class call this version, so they
    /// read Tower2 size rows.
    /// </summary>
    public AutoGenerate.Data.Tower2SizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.Tower2SizePropertyData.GetPropertyByKeyName(level);
    }

    //縮放量
    public override float ScaleX
    {
        get { return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;}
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
            // The unbuffed table value for BuildingLevel; the inherited Dps reports the unit's
            // buffed figure instead.
            return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel).Dps;
        }
    }

    public override float RangeBase
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel).Range;
        }
    }

    /// <summary>
    /// Clamps against the Tower2 table: level 0 reads row 1, and with 8 rows a request for level 9
    /// reads row 8.
    /// </summary>
    public override float GetRange(int level)
    {
        if (level == 0)
            level = 1;

        if (level > LevelMax)
            level = LevelMax;

        return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(level).Range;
    }

    public override AutoGenerate.Type.DamageType DamageType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel).DamageType;
        }
    }

    public override AutoGenerate.Type.TargetType TargetType
    {
        get
        {
            return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevel).TargetType;
        }
    }

    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.Tower2PropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }
    #endregion
}
