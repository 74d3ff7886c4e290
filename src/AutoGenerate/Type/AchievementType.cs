/*
 * Achievement kinds; FirstVictory, numbered 1, is the only value.
 */
namespace AutoGenerate.Type
{
	public enum AchievementType
	{
		FirstVictory = 1,
	}
}
