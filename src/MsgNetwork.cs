/*
 * Network message tagged MsgInternalDefine.Network with a short type code; the optional body is
 * assigned to the inherited msgBody field.
 */
using Message;

public class MsgNetwork : MsgInternal
{
    public short msgType;
    public MsgNetwork(short type) : base(MsgInternalDefine.Network)
    {
        msgType = type;
    }

    public MsgNetwork(short type, IInGameMessage _msg) : base(MsgInternalDefine.Network)
    {
        msgType = type;
        msgBody = _msg;
    }
}
