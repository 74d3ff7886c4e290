namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Energy wave skill stats at one level: damage, reach, width and wave speed.
    /// </summary>
    public class db_skill_energywave : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int Damage; //伤害
        public int AttackDistance; //攻击距离
        public int Width; //宽度
        public int WaveSpeed; //波速度
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
	}
}
