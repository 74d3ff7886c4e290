/*
 * Player title kinds; _Default_ is 0, the default, and Prefix is 1.
 */
namespace AutoGenerate.Type
{
	public enum PlayerTitleType
	{
		_Default_ = 0,
		Prefix = 1,
	}
}
