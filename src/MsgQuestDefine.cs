/// <summary>
/// What a MsgQuest reports: the game events that quest triggers count, and the quest list's own
/// changes.
/// </summary>
public enum MsgQuestDefine
{
    UpdateQuest,        //任务列表更新
    TargetValueChanged, //任务目标值变化
    TargetComplete,     //任务目标完成
    MissionComplete,    //任务完成
    Claimed,            //任务奖励已领取
    CollectGold,        //收集金币
    CollectMana,        //收集魔法
    LootGold,           //掠夺金币
    LootMana,           //掠夺魔法
    GetSoul,            //获得灵魂
    GetFame,            //获得功勋
    GainItem,           //获得道具
    GainItemInPvp,      //PVP中获得道具
    ProduceSoldier,     //生产士兵
    PVPWin,             //PVP胜利
    WinChallenge,       //竞技场胜利
    LoseChallenge,      //竞技场失败
    HeroBattle,         //英雄出战
    SkillUsed,          //使用技能
    Assist,             //联盟援助
    RuneEnhance,        //符文强化
    RuneConsume,        //符文消耗
}
