/*
 * Comparison kinds: Equal is 1, Greater is 2 and Less is 3.
 */
namespace AutoGenerate.Type
{
	public enum CompareType
	{
		Equal = 1,
		Greater = 2,
		Less = 3,
	}
}
