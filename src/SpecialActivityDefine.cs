/// <summary>
/// What a MsgSpecialActivity reports.
/// </summary>
public enum SpecialActivityDefine
{
    Updated,        //活动更新
    Removed,        //活动移除
    ClaimSuccess,   //领取成功
    ClaimFailed,    //领取失败
}
