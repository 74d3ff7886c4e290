/*
 * Character kinds; SOLDIER_WORKER is 9, the same number as TroopName.Worker.
 */
namespace AutoGenerate.Type
{
	public enum CharacterType
	{
		SOLDIER_WORKER = 9,
	}
}
