/*
 * Adds up amounts consumed, by kind of consumption, toward _targetNum. RuneConsume messages carry
 * a ConsumeData that names the kind and the amount. OnUIMsg adds the amount when the kind matches
 * the parsed target or the target is Any. Check then clamps the total and marks completion. Goto
 * has no destination, and the running total is saved as CompleteNum.
 */
using AutoGenerate.Type;
using LeLocalization;
using System;
using System.IO;

public class QuestTrigger_SoulConsume : QuestTrigger
{
    /// <summary>
    /// The payload expected in a RuneConsume message body: the kind of consumption and the amount
    /// spent.
    /// </summary>
    public class ConsumeData
    {
        public ConsumeType consumeType;
        public int number;

        public ConsumeData(ConsumeType consumeType, int number)
        {
            this.consumeType = consumeType;
            this.number = number;
        }
    }

    public enum ConsumeType
    {
        /// <summary>
        /// Any matches every kind in OnUIMsg and selects the "2" text variant.
        /// </summary>
        Any = -1,
        RuneEnhance = 1,
        UnlockHeroRuneSlot = 2,
        RemoveHeroRune = 3,
        RemoveBuildingRune = 4
    }

    protected ConsumeType _consumeType;

    public QuestTrigger_SoulConsume(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum)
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
            QuestManager.DebugLog("SoulConsume target " + _consumeType + ", num " + CompleteNum + ", targetNum " + _targetNum);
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
                case MsgQuestDefine.RuneConsume:

                    // A body of any other type becomes null through the as-cast and is ignored.
                    ConsumeData consumeData = msgQuest.msgBody as ConsumeData;
                    if (consumeData != null)
                    {
                        if (_consumeType == ConsumeType.Any || _consumeType == consumeData.consumeType)
                        {
                            // Adds the amount, not one. For example, spends of 30 and 50 against a
                            // target of 60 give 80, which Check clamps to 60 when it triggers.
                            CompleteNum += consumeData.number;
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
        // The target is a ConsumeType member name, so "Any" gives -1. Enum.Parse returns a boxed
        // enum, which is unboxed to int and cast back.
        _consumeType = (ConsumeType)(int)Enum.Parse(typeof(ConsumeType), _target);
    }

    public override string AnalyzeQuestString(string str)
    {
        //消耗了$TargetNum点神力用于符石升级
        string result;
        if (_consumeType == ConsumeType.Any)
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str + "2");
        }
        else
        {
            result = Dynamic.Get(_triggerType.ToString().ToUpper() + str);
        }
        result = result.Replace("$TargetNum", _targetNum.ToString());
        if (_consumeType != ConsumeType.Any)
        {
            // The kind's text comes from the dynamic table as "SOUL_CONSUME_" plus the upper-cased
            // name, for example "SOUL_CONSUME_RUNEENHANCE". For Any, $Target is left as is.
            result = result.Replace("$Target", Dynamic.Get("SOUL_CONSUME_" + _consumeType.ToString().ToUpper()));
        }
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
