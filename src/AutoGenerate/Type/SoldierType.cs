/*
 * Soldier kinds; NormalArcher, numbered 2, is the only value.
 */
namespace AutoGenerate.Type
{
	public enum SoldierType
	{
		NormalArcher = 2,
	}
}
