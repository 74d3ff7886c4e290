/// <summary>
/// What a UIRankMsg reports on the GUI hub.
/// </summary>
public enum MsgUIRankDefine
{
    RankPlayerRefresh,      //玩家排行刷新
    RankClanRefresh,        //联盟排行刷新
    RankActivityRefresh,    //活动排行刷新
    ViewClanDetail,         //查看联盟详情
    PopupMenu,              //弹出菜单(UIRankMsg.PopupMenu)
    HideMenu,               //隐藏菜单
    OpenChallengeDetail,    //打开竞技场详情
    CloseChallengeDetail,   //关闭竞技场详情
}
