/*
 * One PvE stage keyed by LevelID, with map, follow-on stage IDs, bonus multipliers, event and
 * per-star rewards.
 */
namespace AutoGenerate.DbClass
{
	public class db_pve_info : db_base
	{
        public int LevelID;
		public string MapName;
		public int[] NextLevel;
		public string levelIcon;
		public float GoldAddition;
		public float EnergyAddition;
		public int EventID;
		public string RewardOne; //第一颗星奖励
		public string RewardTwo; //第二课星奖励
		public string RewardThree; //第三颗星奖励
	}
}
