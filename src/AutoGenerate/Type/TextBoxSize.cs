/*
 * Text box sizes: Small is 1 and Large is 2.
 */
namespace AutoGenerate.Type
{
	public enum TextBoxSize
	{
		Small = 1,
		Large = 2,
	}
}
