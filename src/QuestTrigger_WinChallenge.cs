/*
 * Counts challenge wins toward _targetNum. When the target string is "Combo", a loss resets the
 * count, so only consecutive wins reach the target. CompleteNum is saved, so a partial streak
 * survives reloading. Goto has no destination, and the quest text is returned unchanged.
 */
using AutoGenerate.Type;
using System.IO;

public class QuestTrigger_WinChallenge : QuestTrigger
{
    /// <summary>
    /// True only when the target is exactly "Combo", compared case-sensitively.
    /// </summary>
    private bool _bCombo;

    public QuestTrigger_WinChallenge(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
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
            QuestManager.DebugLog("WinChallenge combo " + _bCombo + ", num " + CompleteNum + ", targetNum " + _targetNum);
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
                case MsgQuestDefine.WinChallenge:
                    CompleteNum++;
                    break;
                case MsgQuestDefine.LoseChallenge:
                    if (_bCombo)
                    {
                        // For example, with target 3, the sequence win, win, lose, win leaves 1 in
                        // combo mode and 3 otherwise.
                        CompleteNum = 0;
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
        _bCombo = _target.Equals("Combo");
    }

    public override string AnalyzeQuestString(string str)
    {
        // The input string is returned without any key lookup or placeholder replacement.
        return str;
    }

    protected override void ReadData(MemoryStream stream)
    {
        // Restores the win count, including an unfinished combo streak.
        CompleteNum = RecordHelper.ReadInt(stream);
    }

    protected override void WriteData(MemoryStream stream)
    {
        RecordHelper.WriteInt(stream, CompleteNum);
    }

    #endregion
}
