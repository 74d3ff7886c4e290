/*
 * The treasure store fills this for ItemTreasureButton: idx goes back to delSelect, and an empty
 * costIcon hides the price icon.
 */
using UnityEngine;

public class ItemTreasureData : ItemDataBase
{
    public int idx;
    public int treasureType;
    public int treasure;
    public string treasureIcon;
    public string bg;
    public int cost;
    public string costIcon;
    public string hint;
    public string state;
    public string vipState;
    public ItemButton.OnButtonIdxPressedDelegate delSelect;
}
