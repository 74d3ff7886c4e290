using UnityEngine;

/// <summary>
/// Camp info: the description and the troops the camps hold.
/// </summary>
[AddComponentMenu("UI/Panels/PanelTroopBuildingInfo")]
class PanelTroopBuildingInfo : PanelBuildingInfoBase
{
    public PanelTroopTrainedSlotList troopList;

    public override void RefreshData(BuildingBase building)
    {
        base.RefreshData(building);
        troopList.RefreshItemsByData(building.Role);
    }
}
