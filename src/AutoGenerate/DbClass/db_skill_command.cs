namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Command skill stats at one level. AddTroopHP is a float bonus to the player's troop hit
    /// points.
    /// </summary>
    public class db_skill_command : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int CastDistance; //释放位置距离
        public float AddTroopHP; //玩家部队血量加成
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
	}
}
