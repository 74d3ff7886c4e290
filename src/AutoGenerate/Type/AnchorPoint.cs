/*
 * Four anchor sides, Top through Right, numbered 1 to 4.
 */
namespace AutoGenerate.Type
{
	public enum AnchorPoint
	{
		Top = 1,
		Bottom = 2,
		Left = 3,
		Right = 4,
	}
}
