/*
 * Row data for a hero in the hero list: name, title, level, its unlock, hire and assignment state,
 * requirement text, cost, and separate select and assign callbacks.
 */
using UnityEngine;

public class ItemHeroButtonData : ItemDataBase
{
    public int heroType;
    public string heroName;
    public string title;
    public string icon;
    public string details;
    public int level;
    public bool bUnLock;
    public bool bHired;
    public bool bAssigned;
    public string requireInfo;
    public int cost;
    public string costIcon;
    public ItemButton.OnButtonIdxPressedDelegate delSelect;
    public ItemButton.OnButtonIdxPressedDelegate dedAssigne;
}
