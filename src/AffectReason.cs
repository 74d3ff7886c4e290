/// <summary>
/// Where a game buff's effect comes from; one GameBuff keeps one effect per reason.
/// </summary>
public enum AffectReason
{
    adorning,   //装饰物
    payTool,    //付费道具
    vip,        //VIP
}
