/*
 * Adds to the base upgrade info each building kind whose allowed count grows at the town hall's
 * next level, one line per kind.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// Town hall upgrade: also lists the buildings the next level allows more of, e.g. "Tower1 +1".
/// </summary>
[AddComponentMenu("UI/Panels/PanelMainBuildingUpgradeInfo")]
class PanelMainBuildingUpgradeInfo : PanelBuildingUpgradeInfoBase
{
    public UILabel unlockInfo;

    public override void RefreshData(BuildingBase building)
    {
        base.RefreshData(building);

        List<string> lines = new List<string>();
        int level = building.BuildingLevel;
        foreach (BuildingType type in System.Enum.GetValues(typeof(BuildingType)))
        {
            // Kinds with no building defines cannot be limited, so they are skipped.
            if (type == BuildingType.Main || BuildingFactory.GetBuildingDefines((int)type) == null)
            {
                continue;
            }
            // For example, a limit of 2 at level 3 and 3 at level 4 gives 1 more and the line
            // "+1".
            int more = BuildingFactory.LimitNum((int)type, level + 1) - BuildingFactory.LimitNum((int)type, level);
            if (more > 0)
            {
                lines.Add(Localization.instance.Get(type + "_NAME") + " +" + more);
            }
        }
        // Becomes an empty string when no kind grows.
        unlockInfo.text = string.Join("\n", lines.ToArray());
    }
}
