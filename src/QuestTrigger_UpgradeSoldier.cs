/*
 * Tracks a troop type's research level against the level given in _targetNum. Check reads the
 * current level from ResearchCenterManager on each call. It stores the level in CompleteNum and
 * triggers when the target is reached, so no save data is needed. Goto opens the first barracks
 * found.
 */
using AutoGenerate.Type;
using System.IO;
using UnityEngine;


public class QuestTrigger_UpgradeSoldier : QuestTrigger
{
    protected int _soldierType;

    public QuestTrigger_UpgradeSoldier(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {
    }

    public override void Check()
    {
        if (_soldierType < 0 || isTriggered)
        {
            return;
        }

        // While research data or this troop's entry is missing, returns without changing
        // CompleteNum.
        if ( Level.Instance.PlayerRole.ResearchCenterManager == null ||  Level.Instance.PlayerRole.ResearchCenterManager.GetTroopData(_soldierType) == null)
        {
            return;
        }
        // For example, a troop at level 3 with target 5 gives CompleteNum 3. At level 6 it is
        // clamped to 5 and the trigger is marked done.
        CompleteNum = Level.Instance.PlayerRole.ResearchCenterManager.GetTroopData(_soldierType).Level;
        if (CompleteNum >= _targetNum)
        {
            CompleteNum = _targetNum;
            isTriggered = true;
            QuestManager.DebugLog((TroopName)_soldierType + "reach lv" + _targetNum);
        }
    }

    public override void Goto()
    {
        if (isTriggered)
        {
            return;
        }

        // 跳转到学习界面
        // 找兵营
        var buildings = Level.Instance.PlayerRole.BuildingList;
        BuildingBase building = null;
        // Takes the first barracks in list order, with no level comparison.
        foreach (var b in buildings)
        {
            if (b.BuildingType == (int)BuildingType.Barracks)
            {
                building = b;
                break;
            }
        }
        if (building != null)
        {
            QuestGotoHelp.GotoUpdateBuilding(building);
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
        // The whole target string is one TroopName member name.
        _soldierType = (int)System.Enum.Parse(typeof(TroopName), _target);
    }

    public override string AnalyzeQuestString(string str)
    {
        string result = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
        result = result.Replace("$TargetNum", _targetNum.ToString());
        result = result.Replace("$Target", Localization.instance.Get("TROOP_DETAIL_TROOPNAME_" + ((TroopName)_soldierType).ToString().ToUpper()));
        return result;
    }

    /// <summary>
    /// Nothing is stored because Check rereads the troop level.
    /// </summary>
    protected override void ReadData(MemoryStream stream)
    {
    }

    protected override void WriteData(MemoryStream stream)
    {
    }
    #endregion
}
