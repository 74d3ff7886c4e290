/*
 * Adds to the shared upgrade info the troop that the barracks' next level makes available, hiding
 * its icon and name when there is none.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using UnityEngine;

/// <summary>
/// Barracks upgrade: shows the troop the next level unlocks, if any.
/// </summary>
[AddComponentMenu("UI/Panels/PanelBarracksBuildingUpgradeInfo")]
class PanelBarracksBuildingUpgradeInfo : PanelBuildingUpgradeInfoBase
{
    public UISprite unlockTroopIcon;
    public UILabel unlockTroopName;

    private readonly List<AllTroopSettingsProperty> _troopSettings = new List<AllTroopSettingsProperty>();

    public override void RefreshData(BuildingBase building)
    {
        base.RefreshData(building);

        building.Role.GetSoldierInfos(_troopSettings);
        // Picks the first troop whose required barracks level equals the next level, e.g. a level
        // 3 barracks looks for 4.
        AllTroopSettingsProperty unlock = _troopSettings.Find(p => p.BarracksLevelRequired == building.BuildingLevel + 1);
        NGUITools.SetActive(unlockTroopIcon.gameObject, unlock != null);
        NGUITools.SetActive(unlockTroopName.gameObject, unlock != null);
        if (unlock != null)
        {
            unlockTroopIcon.spriteName = unlock.TroopName + "Icon";
            unlockTroopName.text = Localization.instance.Get(unlock.TroopName + "_NAME");
        }
    }
}
