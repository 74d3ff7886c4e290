public class MsgBuff : MsgInternal
{
    public MsgBuffDefine msgType;

    public MsgBuff(MsgBuffDefine type) : base(MsgInternalDefine.Unit)
    {
        msgType = type;
    }

    public MsgBuff(MsgBuffDefine type, object msgBody) : base(MsgInternalDefine.Buff, msgBody)
    {
        msgType = type;
    }
};
