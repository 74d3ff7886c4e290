/*
 * Event start conditions: Login is 1 and Finish is 2.
 */
namespace AutoGenerate.Type
{
	public enum EventStartCondition
	{
		Login = 1,
		Finish = 2,
	}
}
