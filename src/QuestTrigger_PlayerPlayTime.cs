/*
 * A quest trigger that does no tracking of its own: checking, navigation, target parsing and save
 * data are all empty, and it only supplies its quest text.
 */
using System.IO;
using AutoGenerate.Type;

public class QuestTrigger_PlayerPlayTime : QuestTrigger
{
    public QuestTrigger_PlayerPlayTime(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
        : base(owner, id, triggerType, target, targetNum)
    {
    }

    public override void Check()
    {
    }

    public override void Goto()
    {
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
    }

    public override string AnalyzeQuestString(string str)
    {
        // The lookup key is the upper-cased trigger type name followed by the caller's suffix. For
        // example, a type named Abc with suffix "_X" looks up "ABC_X". The text is returned with
        // no placeholders replaced.
        return LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
    }

    protected override void ReadData(MemoryStream stream)
    {
    }

    protected override void WriteData(MemoryStream stream)
    {
    }

    #endregion
}
