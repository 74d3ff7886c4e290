/*
 * Arrow kinds: Arrow1 is 1 and ScreenArrow1 is 2. No member is 0.
 */
namespace AutoGenerate.Type
{
	public enum ArrowType
	{
		Arrow1 = 1,
		ScreenArrow1 = 2,
	}
}
