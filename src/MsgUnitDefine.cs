/// <summary>
/// What a MsgUnit reports; listeners switch on MsgUnit.msgType.
/// </summary>
public enum MsgUnitDefine
{
    /// <summary>
    /// Values are numbered by position, so inserting a member shifts every later value.
    /// </summary>
    onCreate,                       //英雄创建
    onDrop,                         //兵种投放
    onDestroyWall,                  //城墙被摧毁
    onExecuteSkill,                 //释放技能
    onSkillCountChanged,            //技能次数变化
    onFinishCure,                   //英雄治疗完成
    onHeroDead,                     //英雄死亡
    onSilence,                      //被沉默
    onResetPath,                    //重新寻路
    onSelTypeChanged,               //选择类型变化
    onPlayerLongTimeNoOperation,    //玩家长时间无操作
}
