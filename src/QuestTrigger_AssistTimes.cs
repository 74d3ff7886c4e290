/*
 * Counts assists. Each Assist message on the GUI quest channel raises CompleteNum by one until the
 * trigger fires, and Check fires it once the count reaches the target. Only the count is stored,
 * under version 1.
 */
using AutoGenerate.Type;
using LeLocalization;
using UnityEngine;
public class QuestTrigger_AssistTimes : QuestTrigger
{
    public QuestTrigger_AssistTimes(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {

    }

    public override void Check()
    {
        if (isTriggered)
        {
            return;
        }
        // The count is clamped to the target before firing. Example: 7 assists against a target of
        // 5 store 5.
        if (CompleteNum >= _targetNum)
        {
            CompleteNum = _targetNum;
            isTriggered = true;
            QuestManager.DebugLog("Assist times" + CompleteNum + ", targetNum " + _targetNum);
        }
    }

    protected override void OnUIMsg(MsgBase note)
    {
        if (this == null || isTriggered)
        {
            return;
        }
        var noteMessageQuest = note as MsgQuest;
        if(noteMessageQuest != null)
        {
            switch (noteMessageQuest.msgType)
            {
                case MsgQuestDefine.Assist:
                    // Goes through the setter, so each assist marks the data changed and
                    // broadcasts TargetValueChanged; firing waits for Check.
                    CompleteNum++;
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

        QuestGotoHelp.GotoMessageView(0);
    }

    protected override int Version
    {
        get { return 1; }
    }

    protected override void ParseTarget()
    {

    }
    public override string AnalyzeQuestString(string str)
    {
        return Dynamic.Get(_triggerType.ToString().ToUpper() + str).Replace("$TargetNum", _targetNum.ToString());
    }

    protected override void ReadData(System.IO.MemoryStream stream)
    {
        // The setter is used here too, so a loaded count that differs from the current one marks
        // the trigger changed and sends TargetValueChanged.
        CompleteNum = RecordHelper.ReadInt(stream);
    }

    protected override void WriteData(System.IO.MemoryStream stream)
    {
        RecordHelper.WriteInt(stream, CompleteNum);
    }
}
