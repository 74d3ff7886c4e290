/*
 * Tracks whether any building of one type has reached a level; here _targetNum is a level, not a
 * count. Check polls the player's building list instead of listening for messages. It sets
 * CompleteNum to the highest level of that type, or to the target once any building reaches it.
 * Nothing is saved because each Check recomputes the value. Goto opens the upgrade view for the
 * building closest below the target.
 */
using AutoGenerate.Type;
using System.IO;
using UnityEngine;

public class QuestTrigger_UpgradeBuilding : QuestTrigger
{
    protected int _buildingType;

    public QuestTrigger_UpgradeBuilding(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {
    }

    public override void Check()
    {
        if (_buildingType < 0 || isTriggered)
        {
            return;
        }

        // Recomputed from scratch on every call. For example, levels 2 and 4 with a target of 5
        // give CompleteNum 4.
        int maxLv = 0;
        var buildingList = Level.Instance.PlayerRole.BuildingList;
        if (null == buildingList) { return; }
        foreach (var building in buildingList)
        {
            if (building.BuildingType == _buildingType)
            {
                if (maxLv < building.BuildingLevel)
                {
                    maxLv = building.BuildingLevel;
                }
                if (building.BuildingLevel >= _targetNum)
                {
                    CompleteNum = _targetNum;
                    isTriggered = true;
                    QuestManager.DebugLog("UpgradeBuilding reached target " + building.BuildingLevel + ", " + _targetNum);
                    // Stops at the first building that meets the target. The maxLv assignment
                    // below is then skipped because the trigger is done.
                    break;
                }
            }
        }
        if (!isTriggered)
        {
            CompleteNum = maxLv;
        }
    }

    public override void Goto()
    {
        if (isTriggered)
        {
            return;
        }

        // 根据条件，跳转到指定建筑
        var buildingList = Level.Instance.PlayerRole.BuildingList;
        // Prefers a building exactly one level short, whose next upgrade finishes the quest.
        // Otherwise it takes the highest one below that. For example, with target 5, a level-4
        // building is taken at once; else a level-3 one beats a level-1 one.
        var gotoLv = _targetNum - 1;
        BuildingBase targetBuilding = null;
        int maxLv = 0;
        foreach (var building in buildingList)
        {
            if (building.BuildingType == _buildingType && building.BuildingLevel == gotoLv)
            {
                targetBuilding = building;
                break;
            }
            else if (building.BuildingType == _buildingType && building.BuildingLevel < gotoLv && maxLv < building.BuildingLevel)
            {
                maxLv = building.BuildingLevel;
                targetBuilding = building;
            }
        }
        // When nothing qualifies, for example when there is no building of this type, no view
        // opens.
        if (targetBuilding != null)
        {
            QuestGotoHelp.GotoUpdateBuilding(targetBuilding);
        }
    }

    #region Save&Load
    protected override int Version
    {
        get
        {
            return 1;
        }
    }

    protected override void ParseTarget()
    {
        if (EnableDebug)
        {
            Debug.LogWarning(_triggerType + "  " + id);
        }
        // The whole target string is one BuildingType name. Its numeric value is compared with
        // BuildingType in Check and Goto.
        _buildingType = (int)System.Enum.Parse(typeof(BuildingType), _target);
    }

    public override string AnalyzeQuestString(string str)
    {
        string result = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
        result = result.Replace("$TargetNum", _targetNum.ToString());
        // Building names are localized as the upper-cased type name plus "_NAME".
        result = result.Replace("$Target", Localization.instance.Get(((BuildingType)_buildingType).ToString().ToUpper() + "_NAME"));
        return result;
    }

    /// <summary>
    /// Nothing is stored because Check rebuilds CompleteNum from the current building levels.
    /// </summary>
    protected override void ReadData(MemoryStream stream)
    {
    }

    protected override void WriteData(MemoryStream stream)
    {
    }
    #endregion
}
