/*
 * Equipment attributes numbered 1 to 17. HeroLife, HeroDps, TroopLife and TroopDps are each paired
 * with a P variant.
 */
namespace AutoGenerate.Type
{
	public enum EquipAttribute
	{
		HeroLife = 1,
		HeroLifeP = 2,
		HeroDps = 3,
		HeroDpsP = 4,
		TroopLife = 5,
		TroopLifeP = 6,
		TroopDps = 7,
		TroopDpsP = 8,
		HaloRange = 9,
		AddLuck = 10,
		Damage = 11,
		Number = 12,
		Duration = 13,
		CastDistance = 14,
		Amount = 15,
		PetAtk = 16,
		PetHp = 17,
	}
}
