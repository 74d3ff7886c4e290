/// <summary>
/// A message hub listener.
/// </summary>
public delegate void OnMsgDelegate(MsgBase msg);
