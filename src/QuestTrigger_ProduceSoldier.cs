/*
 * Counts produced soldiers toward _targetNum. ParseTarget turns the target string into a troop
 * type and a minimum troop level, where -1 means "any" for either. OnUIMsg adds one for each
 * ProduceSoldier message that matches those conditions. Check marks the trigger done once the
 * count reaches the target. CompleteNum is written and read by WriteData/ReadData so the count is
 * kept across saves. Goto opens the highest-level research center.
 */
using AutoGenerate.Type;
using LeLocalization;
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class QuestTrigger_ProduceSoldier : QuestTrigger
{
    protected int _soldierType;
    protected int _soldierLv;

    public QuestTrigger_ProduceSoldier(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {
    }

    public override void Check()
    {
        if (isTriggered)
        {
            return;
        }

        if (Level.Instance.PlayerRole.ResearchCenterManager == null)
        {
            return;
        }

        if (CompleteNum >= _targetNum)
        {
            CompleteNum = _targetNum;
            isTriggered = true;
            QuestManager.DebugLog("BuildBuilding reached target " + (TroopName)_soldierType + ", lv " + _soldierLv + ", targetNum " + _targetNum);
        }
    }

    protected override void OnUIMsg(MsgBase note)
    {
        if (this == null) { return; }
        if (isTriggered)
        {
            return;
        }
        MsgQuest msgQuest = note as MsgQuest;
        if (null != msgQuest)
        {
            switch (msgQuest.msgType)
            {
                case MsgQuestDefine.ProduceSoldier:
                    // The level test passes for any troop type (-1), or when the player's current
                    // level of that troop is at least _soldierLv. With _soldierLv at -1, every
                    // level passes. For example, with a required level of 3 and the troop at level
                    // 2, the production does not count.
                    if (_soldierType == -1 || Level.Instance.PlayerRole.ResearchCenterManager.GetTroopData(_soldierType).Level >= _soldierLv)
                    {
                        // The message body carries the produced troop type as a number. For a
                        // specific type, only an equal value counts.
                        if (_soldierType == -1 || Convert.ToInt32(msgQuest.msgBody) == _soldierType)
                        {
                            CompleteNum++;
                        }
                    }
                    // The count is capped at the target so the saved value never exceeds it.
                    // isTriggered is still set only by Check.
                    if (CompleteNum >= _targetNum)
                    {
                        CompleteNum = _targetNum;
                    }
                    break;
            }
        }
    }

    public override void Goto()
    {
        if (isTriggered)
        {
            return;
        }

        var buildings = Level.Instance.PlayerRole.BuildingList;
        // 找出当前最高级的训练设施
        var lv = 0;
        BuildingBase building = null;
        // Takes the first research center found and replaces it only with one of strictly higher
        // level, so among equal levels the earlier one wins.
        foreach (var b in buildings)
        {
            if (b.BuildingType == (int)BuildingType.ResearchCenter)
            {
                if (building == null || b.BuildingLevel > lv)
                {
                    building = b;
                    lv = building.BuildingLevel;
                }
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
        // Splits on '[', ',' and ']'. For example, "Name,3" gives ["Name", "3"]: first a TroopName
        // member name, then the minimum level.
        var target = Regex.Split(_target, @"[\[,\]]");
        QuestManager.DebugLog("parse target:");
        foreach (var str in target)
        {
            QuestManager.DebugLog(str);
        }

        // -1 is the "any troop" value that OnUIMsg and AnalyzeQuestString test for.
        _soldierType = -1;
        if (target.Length >= 1)
        {
            _soldierType = (int)Enum.Parse(typeof(TroopName), target[0]);
        }

        // Stays -1 when no level is given. That passes the level test in OnUIMsg and keeps
        // AnalyzeQuestString off the "2" text variant.
        _soldierLv = -1;
        if (target.Length >= 2)
        {
            _soldierLv = int.Parse(target[1]);
        }
    }

    public override string AnalyzeQuestString(string str)
    {
        string result;
        // Picks the text variant. Suffix "2" is used whenever a level is required, even for any
        // troop; "3" is used for any troop with no level; otherwise the plain key is used.
        if (_soldierLv != -1)
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str + "2");
        }
        else if (_soldierType == -1)
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str + "3");
        }
        else
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str);
        }
        // $TargetNum must be replaced before $Target. "$Target" is a prefix of "$TargetNum", so
        // replacing it first would break the count placeholder.
        result = result.Replace("$TargetNum", _targetNum.ToString());
        result = result.Replace("$Target", Localization.instance.Get("TROOP_DETAIL_TROOPNAME_" + ((TroopName)_soldierType).ToString().ToUpper()));
        // In these texts the level placeholder is spelled "&Lv".
        result = result.Replace("&Lv", _soldierLv.ToString());
        return result;
    }

    protected override void ReadData(MemoryStream stream)
    {
        // Only the produced count is stored here. The troop type and level are not part of the
        // saved data.
        CompleteNum = RecordHelper.ReadInt(stream);
    }

    protected override void WriteData(MemoryStream stream)
    {
        RecordHelper.WriteInt(stream, CompleteNum);
    }

    #endregion
}
