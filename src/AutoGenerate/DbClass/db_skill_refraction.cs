/*
 * Per-Level stats for one skill: activation count, speed bonus, shield count, duration and
 * cooldowns.
 */
namespace AutoGenerate.DbClass
{
    public class db_skill_refraction : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public float AddDps; //增加基础攻击速度
        public int ShieldNumber; //增加护盾数
        public int LastTime; //持续时间
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown;
	}
}
