namespace AutoGenerate.Type
{
	public enum EquipType
	{
		SwordmanOnlyType = 1,
		PriestOnlyType = 2,
		MageOnlyType = 3,
		NinjaOnlyType = 4,
		HunterOnlyType = 5,
		WizzardOnlyType = 6,
		AddLifeType = 7,
		AddDpsType = 8,
		AddLifeBuffType = 9,
		AddDpsBuffType = 10,
		AddLifeDpsBothType = 11,
		AddLuckType = 12,
		WindType = 13,
		FlameType = 14,
		WaterType = 15,
		EleType = 16,
	}
}
