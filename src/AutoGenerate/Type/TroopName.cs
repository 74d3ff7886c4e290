/*
 * Troop names numbered 1 to 9; Worker is 9, matching CharacterType.SOLDIER_WORKER.
 */
namespace AutoGenerate.Type
{
	public enum TroopName
	{
		Footman = 1,
		Sniper = 2,
		Greed = 3,
		Golem = 4,
		Bomb = 5,
		Tank = 6,
		AirCraft = 7,
		Dragon = 8,
		Worker = 9,
	}
}
