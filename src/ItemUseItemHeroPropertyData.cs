/// <summary>
/// One bar of the hero item-use view: its icon, the current value, the maximum, what an item would
/// add, and the text shown on it.
/// </summary>
class ItemUseItemHeroPropertyData : ItemDataBase
{
	public string icon;
	public int avildValue;
	public int baseMaxValue;
	public int addictionValue;
	public string text;
}
