/*
 * Quest trigger events numbered 1 to 20 without gaps. They run from building and resource events
 * through hero, skill, rune and soul events.
 */
namespace AutoGenerate.Type
{
	public enum QuestTriggerType
	{
		BuildBuilding = 1,
		UpgradeBuilding = 2,
		CollectResource = 3,
		LootResource = 4,
		GetFame = 5,
		LevelUpHero = 6,
		ProduceSoldier = 7,
		UpgradeSoldier = 8,
		JoinClan = 9,
		QuestTriggerAssistTimes = 10,
		QuestTriggerAssistTroops = 11,
		AttackerWinInPvp = 12,
		GainItem = 13,
		AttackerGainItemInPvp = 14,
		HeroExploreTime = 15,
		HeroDungeonTimes = 16,
		SkillUsedTimes = 17,
		HeroBattleTimes = 18,
		RuneEnhance = 19,
		SoulConsume = 20,
	}
}
