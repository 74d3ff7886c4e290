namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Blizzard skill stats at one level. It deals WaveNumber waves of DamagePerWave, spaced
    /// TimeInterval apart.
    /// </summary>
    public class db_skill_blizzard : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int DamagePerWave; //每波伤害
        public int CastDistance; //释放位置距离
        public int AttackRadius; //作用范围
        public int RechargeTime; //冷却时间
        public int WaveNumber; //波数
        public float TimeInterval; //间隔时间
        public int BattlefieldCoolDown; //战场冷却
	}
}
