/// <summary>
/// Quest message tagged MsgInternalDefine.Quest with a MsgQuestDefine sub-type in msgType and an
/// optional body forwarded to the base constructor.
/// </summary>
public class MsgQuest : MsgInternal
{
    public MsgQuestDefine msgType;

    public MsgQuest(MsgQuestDefine type)
     : base(MsgInternalDefine.Quest)
    {
        this.msgType = type;
    }

    public MsgQuest(MsgQuestDefine type, object msgBody)
        : base(MsgInternalDefine.Quest, msgBody)
    {
        this.msgType = type;
    }
};
