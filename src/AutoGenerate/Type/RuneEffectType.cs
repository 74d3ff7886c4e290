/*
 * Rune effect kinds read into rune_property.EffectType, numbered 1 to 20 without gaps. No member
 * is 0, so an unset field holds an unnamed value.
 */
namespace AutoGenerate.Type
{
	public enum RuneEffectType
	{
		CriticalHit = 1,
		DecreaseHurt = 2,
		HeroSelfExplosive = 3,
		BuildingSelfExplosive = 4,
		ResistFrozen = 5,
		ResistSilence = 6,
		DpsBuff = 7,
		HpBuff = 8,
		LasthitRecoverHp = 9,
		PowerPet = 10,
		RecoverHp = 11,
		ReflectHurt = 12,
		DpsHpBuff = 13,
		ExtraHurtToHero = 14,
		ExtraHurtToSoldier = 15,
		Aoe = 16,
		Frozen = 17,
		Silence = 18,
		AdjustAttack = 19,
		Repair = 20,
	}
}
