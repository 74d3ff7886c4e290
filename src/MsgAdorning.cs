/*
 * Internal message tagged MsgInternalDefine.Adorning whose sub-type sits in msgType; the optional
 * body goes to the base constructor.
 */
using Message;

public class MsgAdorning : MsgInternal
{
    public MsgAdorningDefine msgType;

    public MsgAdorning(MsgAdorningDefine type) : base(MsgInternalDefine.Adorning)
    {
        msgType = type;
    }

    public MsgAdorning(MsgAdorningDefine type, object msgBody) : base(MsgInternalDefine.Adorning, msgBody)
    {
        msgType = type;
    }
};
