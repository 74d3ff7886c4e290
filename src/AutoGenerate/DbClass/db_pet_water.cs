namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Combat stats of the water pet at one level, plus the slow it applies.
    /// </summary>
    public class db_pet_water : db_base
	{
        public int Level; //等级
        public int Speed; //移动速度
        public int Life; //生命值
        public int DamagePerAttack; //每次攻击伤害
        public float AttackPerSecond; //每秒攻击次数
        public int LiveTime; //生存时间
        public float FrostRate; //减速比率
        public float FrostTime; //减速时间
	}
}
