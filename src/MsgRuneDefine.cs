/// <summary>
/// What a RuneMsg reports on the GUI hub.
/// </summary>
public enum MsgRuneDefine
{
    OpenRuneEquipViewByHero,        //从英雄打开符文装备界面
    OpenRuneEquipViewByBuilding,    //从建筑打开符文装备界面
    RuneOperateResult,              //符文操作结果(服务器返回)
}
