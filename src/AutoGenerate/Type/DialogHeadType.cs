/*
 * Dialog head kinds; None is 0, the default of an unset field.
 */
namespace AutoGenerate.Type
{
	public enum DialogHeadType
	{
		None = 0,
		Npc = 1,
		Player = 2,
	}
}
