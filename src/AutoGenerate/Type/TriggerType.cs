/*
 * Trigger events numbered 1 to 9 without gaps.
 */
namespace AutoGenerate.Type
{
	public enum TriggerType
	{
		BattleWin = 1,
		BattleWinStar = 2,
		BringDown = 3,
		CleanObstacles = 4,
		DefendSuccessfully = 5,
		Gain = 6,
		LevelUpHero = 7,
		Loot = 8,
		UnlockHero = 9,
	}
}
