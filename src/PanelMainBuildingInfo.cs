using UnityEngine;

/// <summary>
/// Town hall info; the info screen hides it beside the other kinds.
/// </summary>
[AddComponentMenu("UI/Panels/PanelMainBuildingInfo")]
class PanelMainBuildingInfo : PanelBuildingInfoBase
{
}
