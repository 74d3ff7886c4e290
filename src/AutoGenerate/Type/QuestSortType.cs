/*
 * Quest sort kinds: Grow is 1 and Battle is 2.
 */
namespace AutoGenerate.Type
{
	public enum QuestSortType
	{
		Grow = 1,
		Battle = 2,
	}
}
