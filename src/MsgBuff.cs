/// <summary>
/// Buff message: base tag MsgInternalDefine.Buff, sub-type in msgType, optional body handed to the
/// base.
/// </summary>
public class MsgBuff : MsgInternal
{
    public MsgBuffDefine msgType;

    public MsgBuff(MsgBuffDefine type) : base(MsgInternalDefine.Buff)
    {
        msgType = type;
    }

    public MsgBuff(MsgBuffDefine type, object msgBody) : base(MsgInternalDefine.Buff, msgBody)
    {
        msgType = type;
    }
};
