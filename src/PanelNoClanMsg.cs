using UnityEngine;

/// <summary>
/// Shown in place of the clan events and chat while the player has no clan.
/// </summary>
[AddComponentMenu("UI/Panels/PanelNoClanMsg")]
class PanelNoClanMsg : PanelBase
{
}
