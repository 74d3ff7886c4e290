/*
 * Row data for a building in the build list. dataType separates normal buildings, adornments and
 * pay traps, and there are test properties only for the first two kinds.
 */
using UnityEngine;

public class ItemBuildingData : ItemDataBase
{
    public enum DataType
    {
        NormalBuilding,
        Adorning,
        PayTrap,
    }

    /// <summary>
    /// A new row counts as a normal building until dataType is set.
    /// </summary>
    public DataType dataType = DataType.NormalBuilding;
    public int buildingType;
    public string buildingName;
    public string icon;
    public string details;
    public string additionalEff;
    public int cost;
    public string costIcon;
    public bool bCanCost;
    public long costTime;
    public int buildingNum;
    public float limitNum;
    public float sortOrder;
    public ItemButton.OnButtonIdxPressedDelegate delSelect;

    public bool IsNormalBuilding
    {
        get { return dataType == DataType.NormalBuilding; }
    }

    public bool IsAdorning
    {
        get { return dataType == DataType.Adorning; }
    }
}
