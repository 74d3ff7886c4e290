/*
 * Finish conditions: Click is 1 and Win is 2.
 */
namespace AutoGenerate.Type
{
	public enum FinishConditionType
	{
		Click = 1,
		Win = 2,
	}
}
