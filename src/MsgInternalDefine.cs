/// <summary>
/// Listener key of every internal message hub: each MsgInternal subclass sends under one of these,
/// and listeners register for it with MsgCenter.AddListener.
/// </summary>
public enum MsgInternalDefine
{
    Network,            //服务器消息转发
    UI,                 //界面消息
    UIClan,             //联盟界面消息
    UIRank,             //排行榜界面消息
    Building,           //建筑消息
    Unit,               //单位消息
    Quest,              //任务消息
    Rune,               //符文消息
    Buff,               //Buff消息
    Adorning,           //装饰物消息
    SpecialActivity,    //特殊活动消息
    Debug,              //调试消息
}
