using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Tower and trap info: the description, what it aims at and what damage it does.
/// </summary>
[AddComponentMenu("UI/Panels/PanelDefenseBuildingInfo")]
class PanelDefenseBuildingInfo : PanelBuildingInfoBase
{
    public UILabel targetType;
    public UILabel damageType;

    public override void RefreshData(BuildingBase building)
    {
        base.RefreshData(building);

        BuildingDefenseBase defense = building as BuildingDefenseBase;
        if (defense == null)
        {
            return;
        }
        targetType.text = Localization.instance.Get(defense.TargetType.ToString());
        damageType.text = Localization.instance.Get(defense.DamageType.ToString());
    }
}
