/*
 * Item relevance kinds read into item_property.RelevanceType, numbered 1 to 8.
 */
namespace AutoGenerate.Type
{
	public enum ItemRelevaceType
	{
		HP_Potion = 1,
		SkillScroll = 2,
		XP_Scroll = 3,
		Add_Title = 4,
		AddResource = 5,
		RefillChallenge = 6,
		Build_Building = 7,
		Rune = 8,
	}
}
