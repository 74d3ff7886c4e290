/*
 * Per-Level row naming the PetName and PetLevel summoned, with activation count and cooldowns.
 */
using PetName = AutoGenerate.Type.PetName;
namespace AutoGenerate.DbClass
{
    public class db_skill_waterElemental : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public PetName PetName; //宠物的名字
        public int PetLevel; //宠物的等级
        public int RechargeTime; //冷却时间
        public int BattlefieldCoolDown; //战场冷却
	}
}
