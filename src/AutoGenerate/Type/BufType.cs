/*
 * Buff kinds. None is 0, which is the default of an unset field. The boosts run 1 to 17 and end
 * with one XP boost per HeroName class, in HeroName order.
 */
namespace AutoGenerate.Type
{
	public enum BufType
	{
		None = 0,
		GoldProduceEnhance = 1,
		ManaProduceEnhance = 2,
		TrainingSpeedEnhance = 3,
		SkillSpeedEnhance = 4,
		LuckyEnhance = 5,
		LootAmountEnhance = 6,
		HeroPvpExpEnhance = 7,
		GainFameEnhance = 8,
		ChallengeGainSoulEnhance = 9,
		MatchPlayerCostEnhance = 10,
		ReduceSupportTime = 11,
		XpEnhanceSwordman = 12,
		XpEnhancePriest = 13,
		XpEnhanceMage = 14,
		XpEnhanceNinja = 15,
		XpEnhanceHunter = 16,
		XpEnhanceWizzard = 17,
	}
}
