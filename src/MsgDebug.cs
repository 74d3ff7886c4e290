/// <summary>
/// Debug message tagged MsgInternalDefine.Debug; the string-array constructor stores a shallow
/// clone, so later edits to the caller's array never reach the message.
/// </summary>
public class MsgDebug : MsgInternal
{
    public MsgDebugDefine msgType;

    public string[] args;

    public MsgDebug(MsgDebugDefine type) : base(MsgInternalDefine.Debug)
    {
        msgType = type;
    }

    public MsgDebug(MsgDebugDefine type, string[] strArgs)
        : base(MsgInternalDefine.Debug)
    {
        msgType = type;
        this.args = strArgs == null ? null : (string[])strArgs.Clone();
    }
};
