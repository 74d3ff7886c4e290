/// <summary>
/// Unit message whose type is fixed to MsgInternalDefine.Unit; msgType carries the specific unit
/// event.
/// </summary>
public class MsgUnit : MsgInternal
{
  public MsgUnitDefine msgType;

  public MsgUnit(MsgUnitDefine type)
    : base(MsgInternalDefine.Unit)
  {
    this.msgType = type;
  }

  public MsgUnit(MsgUnitDefine type, object msgBody)
    : base(MsgInternalDefine.Unit, msgBody)
  {
    this.msgType = type;
  }
}
