/*
 * Plain data that one ItemBagCell renders. RuneLevel starts at -1, so the star and level stay
 * hidden until it is set above 0.
 */
using UnityEngine;

class ItemBagCellData : ItemDataBase
{
	public int GridPos;
	public int ItemId;
	public string Icon;
	public ConfigManager.ItemAtlasType ItemAtlasType;		
	public int RuneLevel = -1;//表示不存在符文信息
    public bool ShowNewIndicator;
	public string Count;
	public string Background;

	public ItemButton.OnButtonIdxPressedDelegate onClickedFunc;

	public ItemBagCellData()
	{
	}
}
