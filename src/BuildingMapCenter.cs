/*
 * Defines a building whose level data comes entirely from lookup tables. Hit points, EXP, upgrade
 * requirements and costs come from the map-center property table, and scale, shadow and position
 * come from the map-center size table. It adds no state or behaviour of its own beyond these
 * BuildingBase overrides.
 */
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;

/// <summary>
/// 地图中心 硬壳
/// </summary>
class BuildingMapCenter : BuildingBase
{
    public BuildingMapCenter(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
        : base(role, tilemap, pos, buildingType, buildSize, blockSize)
	{

	}

    /// <summary>
    /// Upgrade values read the row for BuildingLevel + 1, the level being upgraded to. HP, EXP and
    /// layout read the row for BuildingLevelNoneZero.
    /// </summary>
    public override int UpgradeRequireMainLevel 
    { 
        get { return CharacterDefineData.Instance.Manager.MapCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1).MainBuildingLv; } 
    }

    /// <summary>
    /// The maximum level equals the number of rows in the property table.
    /// </summary>
    public override int LevelMax
    {
        get { return CharacterDefineData.Instance.Manager.MapCenterPropertyData.MapCenterPropertyList.Count; }
    }

    protected override int GetHpMax
    {
        get { return CharacterDefineData.Instance.Manager.MapCenterPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints; }
    }

    public override int UpgradingCostGold
    {
        get { return CharacterDefineData.Instance.Manager.MapCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingCostGold; }
    }

    /// <summary>
    /// Upgrades carry no mana cost; only the gold cost comes from the table.
    /// </summary>
    public override int UpgradingCostMana
    {
        get { return 0; }
    }

    public override int UpgradingTime
    {
        get { return CharacterDefineData.Instance.Manager.MapCenterPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime; }
    }

    public MapCenterProperty GetPropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.MapCenterPropertyData.GetPropertyByKeyName(level);
    }


    public override int EXP
    {
        get { return CharacterDefineData.Instance.Manager.MapCenterPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp; }
    }


    /// <summary>
    /// Size row for a level. Every scale, shadow and position override below reads it at
    /// BuildingLevelNoneZero.
    /// </summary>
    public MapCenterSizeProperty GetSizePropertyData(int level)
    {
        return CharacterDefineData.Instance.Manager.MapCenterSizePropertyData.GetPropertyByKeyName(level);
    }

    public override float ScaleX
    {
        get
        {

            return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;
        }
    }

    public override float ScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ScaleY;
        }
    }

    public override float ShadowScaleX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX;
        }
    }

    public override float ShadowScaleY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY;
        }
    }

    public override float ShadowPosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX;
        }
    }
    public override float ShadowPosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY;
        }
    }
    public override float ShadowPosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ;
        }
    }
    public override float PosX
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosX;
        }
    }
    public override float PosY
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosY;
        }
    }
    public override float PosZ
    {
        get
        {
            return GetSizePropertyData(BuildingLevelNoneZero).PosZ;
        }
    }
}
