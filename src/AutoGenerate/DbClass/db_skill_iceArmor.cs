namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Ice armor skill stats at one level: chance to resist freezing, damage absorbed, and the
    /// explosion it triggers.
    /// </summary>
    public class db_skill_iceArmor : db_base
	{
        public int Level; //等级
        public int Number; //最大可激活数
        public float ResistFrozen; //防冰冻概率
        public float BlastDamage; //爆炸伤害
        public float AbsorbDamage; //吸收伤害
        public float ExplodeCoef; //爆炸系数
        public float ExplodeRange; //爆炸范围
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
        public int LastTime; //持续时间
	}
}
