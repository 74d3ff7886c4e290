/*
 * Hero skills; Empty is 0, the default of an unset field, and the skills run 1 to 12.
 */
namespace AutoGenerate.Type
{
	public enum HeroSkill
	{
		Empty = 0,
		EnergyWave = 1,
		Command = 2,
		Guardian = 3,
		Teleport = 4,
		Frost = 5,
		Blizzard = 6,
		Warp = 7,
		Refraction = 8,
		SummonPet = 9,
		Wild = 10,
		WaterElemental = 11,
		IceArmor = 12,
	}
}
