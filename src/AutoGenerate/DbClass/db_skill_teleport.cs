/*
 * One Level of a skill: activation count, cooldown, deploy range and battlefield cooldown.
 */
namespace AutoGenerate.DbClass
{
    public class db_skill_teleport : db_base
	{
        public int Level; //等级
        public int Number; //最大激活数
        public int RechargeTime; //冷却时间
        public int DeployRange; //部署距离
        public int BattlefieldCoolDown; //战场冷却
	}
}
