/// <summary>
/// Clan operation codes: the OpertionType byte of CgClanOperation, GcClanOperationResult and
/// ClanMessageEventMacro, so the numbers are shared with the server.
/// </summary>
public enum ClanMailMessageType
{
    JoinIn = 1,             //加入联盟
    Leave = 2,              //离开联盟
    Fire = 3,               //踢出联盟
    Appoint = 4,            //任命盟主
    RequistHelp = 5,        //请求援助
    Donate = 6,             //捐兵
    JoinInBeinvited = 7,    //受邀加入联盟
}
