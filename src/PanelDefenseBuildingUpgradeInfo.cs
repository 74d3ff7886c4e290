using UnityEngine;

/// <summary>
/// Tower and trap upgrade: the next level's damage and range beside the cost and time.
/// </summary>
[AddComponentMenu("UI/Panels/PanelDefenseBuildingUpgradeInfo")]
class PanelDefenseBuildingUpgradeInfo : PanelBuildingUpgradeInfoBase
{
    public UILabel dps;
    public UILabel range;

    public override void RefreshData(BuildingBase building)
    {
        base.RefreshData(building);

        BuildingDefenseBase defense = building as BuildingDefenseBase;
        if (defense == null)
        {
            return;
        }
        dps.text = ItemProgressBar.ValueStrByType(defense.GetDps(building.BuildingLevel + 1), ItemProgressBar.ProgressType.Common);
        range.text = ItemProgressBar.ValueStrByType(defense.GetRange(building.BuildingLevel + 1), ItemProgressBar.ProgressType.Common);
    }
}
