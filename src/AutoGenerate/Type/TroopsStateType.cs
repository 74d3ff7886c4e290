/*
 * Troop states: Idle is 1 and Attack is 2.
 */
namespace AutoGenerate.Type
{
	public enum TroopsStateType
	{
		Idle = 1,
		Attack = 2,
	}
}
