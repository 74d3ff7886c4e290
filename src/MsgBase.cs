   
/// <summary>
/// Base message: an integer type that MsgCenter routes on, plus an optional body object; subclasses
/// may override how type is stored.
/// </summary>
public class MsgBase
{
  public object msgBody;
  public MsgBase(int type)
  {
    this.type = type;
  }

  public MsgBase(int type, object msgBody)
  {

    this.type = type;
    this.msgBody = msgBody;
  }

  public virtual int type
  {
    get; set;
  }

  public override string ToString()
  {
    return string.Format("type:{0}, body:{1}", type, msgBody);
  }
}
