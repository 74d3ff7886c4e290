namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Frost skill stats at one level.
    /// </summary>
    public class db_skill_frost : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int FrostTime; //冰冻时间
        public int CastDistance; //释放位置距离
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
	}
}
