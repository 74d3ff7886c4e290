/// <summary>
/// What a MsgBuff reports.
/// </summary>
public enum MsgBuffDefine
{
    AddPayBuff,     //购买道具增益
}
