/// <summary>
/// Message whose type is stored as MsgInternalDefine; the base constructors assign type through the
/// overridden setter, so the value lands in _type.
/// </summary>
public class MsgInternal : MsgBase
{
  protected MsgInternalDefine _type;

  public MsgInternal(MsgInternalDefine type)
    : base((int)type)
  {
    this._type = type;
  }

  public MsgInternal(MsgInternalDefine type , object msgBody)
    : base((int)type , msgBody)
  {
    this._type = type;
  }

  public override int type
  {
    get { return (int)this._type; }
    set { this._type = (MsgInternalDefine)value; }
  }
}
