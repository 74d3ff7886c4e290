/*
 * Decoration kinds numbered 1 to 13 without gaps. There is no member at 0.
 */
namespace AutoGenerate.Type
{
	public enum AdorningType
	{
		LuckyBunny = 1,
		GuildFlag = 2,
		SwordmanMonument = 3,
		PriestMonument = 4,
		MageMonument = 5,
		NinjaMonument = 6,
		HunterMonument = 7,
		WizzardMonument = 8,
		Flower = 9,
		Lampstand = 10,
		Flower2 = 11,
		HordeTotem = 12,
		AllianceTotem = 13,
	}
}
