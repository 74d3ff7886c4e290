/*
 * Completion conditions: Click is 1 and Time is 2.
 */
namespace AutoGenerate.Type
{
	public enum CompleteConditionsType
	{
		Click = 1,
		Time = 2,
	}
}
