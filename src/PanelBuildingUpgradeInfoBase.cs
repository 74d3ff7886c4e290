using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Upgrade screen's info part for any building: what the next level costs and how long it takes,
/// both read from the building's table row of the next level.
/// </summary>
[AddComponentMenu("UI/Panels/PanelBuildingUpgradeInfoBase")]
class PanelBuildingUpgradeInfoBase : PanelBase
{
    public UILabel cost;
    public UISprite costIcon;
    public UILabel time;

    public virtual void RefreshData(BuildingBase building)
    {
        cost.text = (building.CostType == CostType.Gold ? building.UpgradingCostGold : building.UpgradingCostMana).ToString();
        costIcon.spriteName = ResourceManager.GetCostTypeIcon(building.CostType);
        time.text = TimerManager.SecondFormatToString(building.UpgradingTime, 2, false);
    }
}
