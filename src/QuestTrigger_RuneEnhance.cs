/*
 * Counts rune enhancements that land on a given level. ParseTarget reads a rune name, where "Any"
 * or "0" means any rune and is stored as "-1", followed by a level. OnUIMsg looks up the rune
 * behind each RuneEnhance message and counts it when both name and level match. Check clamps the
 * count and marks the trigger done at the target. Only CompleteNum is saved. Goto opens the rune
 * bag view.
 */
using AutoGenerate;
using AutoGenerate.Data;
using AutoGenerate.Type;
using LeLocalization;
using System;
using System.IO;
using System.Text.RegularExpressions;

public class QuestTrigger_RuneEnhance : QuestTrigger
{
    protected string _runeName;
    protected int _lv;

    public QuestTrigger_RuneEnhance(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {
    }

    public override void Check()
    {
        if (isTriggered)
        {
            return;
        }

        if (CompleteNum >= _targetNum)
        {
            CompleteNum = _targetNum;
            isTriggered = true;
            QuestManager.DebugLog("rune " + _runeName + "num" + _targetNum);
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
                case MsgQuestDefine.RuneEnhance:
                    // The message body is the rune id. Ids with no rune property are ignored.
                    int id = Convert.ToInt32(msgQuest.msgBody);
                    RuneProperty rune = RuneInfo.GetRunePropertyById(id);
                    if (rune != null)
                    {
                        if (_runeName.Equals("-1") || rune.RuneName == _runeName)
                        {
                            // The level must match exactly, not be at least the target. Enhancing
                            // to level 5 does not count toward a level-4 target. The count can
                            // pass _targetNum here until Check clamps it.
                            if (_lv == rune.Level)
                            {
                                CompleteNum++;
                            }
                        }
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

        QuestGotoHelp.GotoRuneBagView();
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
        var target = Regex.Split(_target, @"[\[,\]]");
        QuestManager.DebugLog("parse target:");


        // The string "-1" is the "any rune" marker compared in OnUIMsg and AnalyzeQuestString.
        _runeName = "-1";
        if (target.Length >= 1)
        {
            _runeName = target[0];
            if (_runeName.Equals("Any") || _runeName.Equals("0"))
            {
                _runeName = "-1";
            }
        }

        _lv = -1;
        if (target.Length >= 2)
        {
            _lv = int.Parse(target[1]);
        }
    }

    public override string AnalyzeQuestString(string str)
    {
        string result;
        // Quests for any rune use the "2" text variant. They also leave $Target unreplaced, since
        // there is no name to show.
        if (_runeName.Equals("-1"))
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str + "2");
        }
        else
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str);
        }
        result = result.Replace("$TargetNum", _targetNum.ToString());
        if (!_runeName.Equals("-1"))
        {
            // Rune names are localized under "NAME_" plus the upper-cased name. For example,
            // "Fire" becomes "NAME_FIRE".
            result = result.Replace("$Target", Localization.instance.Get("NAME_" + _runeName.ToUpper()));
        }
        // When no level was given, the text shows -1 here.
        result = result.Replace("$Lv", _lv.ToString());
        return result;
    }

    protected override void ReadData(MemoryStream stream)
    {
        CompleteNum = RecordHelper.ReadInt(stream);
    }

    protected override void WriteData(MemoryStream stream)
    {
        RecordHelper.WriteInt(stream, CompleteNum);
    }

    #endregion
}
