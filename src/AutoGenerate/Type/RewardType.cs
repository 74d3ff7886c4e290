/*
 * Reward kinds. None is 0, and Gold through Soul share CostType's numbers 1 to 4.
 */
namespace AutoGenerate.Type
{
	public enum RewardType
	{
		None = 0,
		Gold = 1,
		Mana = 2,
		Crystal = 3,
		Soul = 4,
		Equipment = 5,
	}
}
