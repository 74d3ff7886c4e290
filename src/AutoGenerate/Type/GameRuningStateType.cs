/*
 * Running states: Building is 1 and Attack is 2.
 */
namespace AutoGenerate.Type
{
	public enum GameRuningStateType
	{
		Building = 1,
		Attack = 2,
	}
}
