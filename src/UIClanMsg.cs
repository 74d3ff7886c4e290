/// <summary>
/// Clan UI message; the static senders wrap a MsgUIClanDefine and an optional body and dispatch it
/// synchronously through MsgCenter.GUICenter.
/// </summary>
public class UIClanMsg : MsgInternal {
  public MsgUIClanDefine msgType;

  public UIClanMsg(MsgUIClanDefine type)
    : base(MsgInternalDefine.UIClan) {
    this.msgType = type;
  }

  public UIClanMsg(MsgUIClanDefine type, object msgBody)
    : base(MsgInternalDefine.UIClan, msgBody) {
    this.msgType = type;
  }

  public static void SendUIClanMsg(MsgUIClanDefine type) {
    UIClanMsg msg = new UIClanMsg(type);
    MsgCenter.GUICenter.SendMsg(msg);
  }

  public static void SendUIClanMsg(MsgUIClanDefine type, object info) {
    UIClanMsg msg = new UIClanMsg(type, info);
    MsgCenter.GUICenter.SendMsg(msg);
  }

  /// <summary>
  /// Shortcut that sends the clan info as the body with the ViewClanDetail type.
  /// </summary>
  public static void SendViewClanDetail(Message.ClanInfoMacro info) {
    SendUIClanMsg(MsgUIClanDefine.ViewClanDetail, info);
  }

  /// <summary>
  /// Plain value types, copied on assignment; when one is boxed into msgBody, listeners receive a
  /// copy.
  /// </summary>
  public struct OperationResult {
    public ClanMailMessageType Operation;
    public bool Result;
  }

  public struct PopupVisitData {
    public long PlayerId;
    public float PositionY;
  }
}
