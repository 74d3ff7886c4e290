/// <summary>
/// One line of a property list: a title, its value and an optional added value, each shown green
/// when positive and red otherwise.
/// </summary>
class ItemHeroSkillPropertyData : ItemDataBase
{
	public string title;
	public string value;
	public bool bPositive;
	public string addedValue;
	public bool bAddedPositive;
}
