/*
 * Text box kinds: Dialog is 1 and Tip is 2.
 */
namespace AutoGenerate.Type
{
	public enum TextBoxType
	{
		Dialog = 1,
		Tip = 2,
	}
}
