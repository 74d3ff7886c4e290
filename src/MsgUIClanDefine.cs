/// <summary>
/// What a UIClanMsg reports on the GUI hub.
/// </summary>
public enum MsgUIClanDefine
{
    CreateClan,             //创建联盟成功
    OperationResult,        //联盟操作结果(UIClanMsg.OperationResult)
    ViewClanDetail,         //查看联盟详情(ClanInfoMacro)
    ClanMsgRefreshed,       //联盟消息刷新
    ClanTroopsRefreshed,    //联盟援兵刷新
    LeaveClan,              //离开联盟
    PopupVisit,             //弹出访问菜单(UIClanMsg.PopupVisitData)
    HideVisit,              //隐藏访问菜单
}
