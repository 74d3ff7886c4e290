namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Warp skill stats at one level.
    /// </summary>
    public class db_skill_warp : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int WarpDistance; //扭曲范围
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
	}
}
