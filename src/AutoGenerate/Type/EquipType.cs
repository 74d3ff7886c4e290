/*
 * Equipment kinds numbered 1 to 18, with no member at 7 or 12. The class-only kinds follow
 * HeroName order.
 */
namespace AutoGenerate.Type
{
	public enum EquipType
	{
		AddLifeType = 1,
		AddDpsType = 2,
		AddLifeDpsBothType = 3,
		AddLifeBuffType = 4,
		AddDpsBuffType = 5,
		AddLuckType = 6,
		SwordmanOnlyType = 8,
		PriestOnlyType = 9,
		MageOnlyType = 10,
		NinjaOnlyType = 11,
		HunterOnlyType = 13,
		WizzardOnlyType = 14,
		WindType = 15,
		FlameType = 16,
		WaterType = 17,
		EleType = 18,
	}
}
