namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Wild skill stats at one level. The hit point, damage and attack speed boosts last for
    /// LastTime.
    /// </summary>
    public class db_skill_wild : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public float AddHP; //增加血量比例
        public int AddDamagePerAttack; //每次攻击增加伤害
        public float AddAttackSpeed; //增加攻击速度
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
        public int LastTime; //持续时间
	}
}
