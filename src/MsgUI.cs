/// <summary>
/// GUI message whose type is fixed to MsgInternalDefine.UI; msgType names the specific UI event.
/// </summary>
public class MsgUI : MsgInternal
{
  public MsgUIDefine msgType;

  public MsgUI(MsgUIDefine type)
    : base(MsgInternalDefine.UI)
  {
    this.msgType = type;
  }

  public MsgUI(MsgUIDefine type , object msgBody)
    : base(MsgInternalDefine.UI , msgBody)
  {
    this.msgType = type;
  }
}

/// <summary>
/// UI message carrying a message id and an error code; both stay 0 unless the three-argument
/// constructor is used.
/// </summary>
public class MsgUIOperationResult : MsgUI
{
  public int cgMsgId;
  public int errorCode;

  public MsgUIOperationResult(MsgUIDefine type , object msgBody) : base(type, msgBody)
  {

  }

  public MsgUIOperationResult(MsgUIDefine type) : base(type)
  {
    
  }

  public MsgUIOperationResult(MsgUIDefine type , int cgmsgid , int errorcode) : base(type)
  {
    this.cgMsgId = cgmsgid;
    this.errorCode = errorcode;
  }
}
