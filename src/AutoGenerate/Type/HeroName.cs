/*
 * Hero classes numbered 1 to 6, Swordman through Wizzard.
 */
namespace AutoGenerate.Type
{
	public enum HeroName
	{
		Swordman = 1,
		Priest = 2,
		Mage = 3,
		Ninja = 4,
		Hunter = 5,
		Wizzard = 6,
	}
}
