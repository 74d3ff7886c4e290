//特殊活动类消息。
public class MsgSpecialActivity : MsgInternal
{
  /// <summary>
  /// The specific activity kind. The constructor fixes type to SpecialActivity, so listeners tell
  /// these messages apart by this field.
  /// </summary>
  public SpecialActivityDefine msgType;

  //type:具体的消息类型。
  public MsgSpecialActivity(SpecialActivityDefine type)
    : base(MsgInternalDefine.SpecialActivity)
  {
    this.msgType = type;
  }
}
