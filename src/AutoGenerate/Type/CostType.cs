/*
 * Cost resources Gold, Mana, Crystal and Soul, numbered 1 to 4 as in RewardType.
 */
namespace AutoGenerate.Type
{
	public enum CostType
	{
		Gold = 1,
		Mana = 2,
		Crystal = 3,
		Soul = 4,
	}
}
