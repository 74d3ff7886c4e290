/// <summary>
/// What a MsgBuilding on the GUI hub reports; listeners switch on MsgBuilding.msgType.
/// </summary>
public enum MsgBuildingDefine
{
    Select,                 //选中
    Moving,                 //移动中
    PutingDown,             //放下
    Dismantle,              //拆除
    Destroyed,              //被摧毁
    Upgrating,              //开始升级/建造
    CancelUpgrating,        //取消升级/建造
    LineWallBlocking,       //整排城墙被阻挡
    AddTroopInQueue,        //训练队列加兵
    RemoveTroopFromQueue,   //训练队列减兵
    RemoveTrainingTroop,    //移除正在训练的兵
    StartProduce,           //开始训练
    PauseProducing,         //训练暂停
    Produced,               //训练完成一个兵
    ResearchTroop,          //研究兵种
    AssignNewHero,          //招募英雄
    SummonSuccess,          //召唤成功
    BuildingRuneChanged,    //建筑符文变化
}
