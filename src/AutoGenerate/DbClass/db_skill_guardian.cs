namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Guardian skill stats at one level. DecreaseDamage is a float damage reduction.
    /// </summary>
    public class db_skill_guardian : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int LastTime; //持续时间
        public int GuardianRadius; //守卫半径
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
        public float DecreaseDamage; //伤害减成
	}
}
