/// <summary>
/// Supplies the spell-casting building's per-level stats from SpellCastPropertyData and
/// SpellCastSizePropertyData, whose rows are looked up by level number. Hit points, experience, and
/// the sprite scale, shadow and position offsets come from the BuildingLevelNoneZero row. Upgrade
/// requirement, gold cost and time come from the BuildingLevel + 1 row. The level cap is the row
/// count of the property list, and upgrades cost gold only because UpgradingCostMana returns 0.
/// </summary>
internal class BuildingSpellCast : BuildingBase
{
    public BuildingSpellCast(Role role, TileMap tilemap, UnityEngine.Vector3 pos, int buildingType, int buildSize, int blockSize) : base(role, tilemap, pos, buildingType, buildSize, blockSize)
    {
    }

    /// <summary>
    /// Reads the row of the level being upgraded to: at BuildingLevel 2 it reads row 3.
    /// </summary>
    public override int UpgradeRequireMainLevel
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SpellCastPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv;
        }
    }

    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.SpellCastPropertyData.SpellCastPropertyList.Count; }

    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.SpellCastPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }

    }

    /// <summary>
    /// Gold is the only upgrade currency here, the reverse of the shrine, which charges mana and
    /// returns 0 for gold.
    /// </summary>
    public override int UpgradingCostGold
    {
        get
        {
            return CharacterDefineData.Instance.Manager.SpellCastPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold;
        }
    }

    public override int UpgradingCostMana
    {
        get
        {
            return 0;
        }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.SpellCastPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }

    }

    /// <summary>
    /// Passes the level straight to the table lookup with no clamping, unlike the tower GetRange
    /// methods.
    /// </summary>
    public AutoGenerate.Data.SpellCastProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.SpellCastPropertyData.GetPropertyByKeyName(level);
    }


    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.SpellCastPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }

    /// <summary>
    /// Size rows come from a separate table looked up by the same level number, and every scale,
    /// shadow and position override below reads it at BuildingLevelNoneZero.
    /// </summary>
    public AutoGenerate.Data.SpellCastSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.SpellCastSizePropertyData.GetPropertyByKeyName(level);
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

}
