using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Info screen's text part for any building: its description.
/// </summary>
[AddComponentMenu("UI/Panels/PanelBuildingInfoBase")]
class PanelBuildingInfoBase : PanelBase
{
    public UILabel description;

    public virtual void RefreshData(BuildingBase building)
    {
        description.text = Localization.instance.Get(((BuildingType)building.BuildingType) + "_INFO");
    }
}
