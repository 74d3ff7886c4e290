namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Combat stats of the boar pet at one level.
    /// </summary>
    public class db_pet_boar : db_base
	{
        public int Level; //等级
        public int Speed; //移动速度
        public int Life; //生命值
        public int DamagePerAttack; //每次攻击伤害
        public float AttackPerSecond; //每秒攻击次数
        public int LiveTime; //生存时间
	}
}
