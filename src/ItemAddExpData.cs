/*
 * Row data for an experience item: its title, hero icon, exp, cost and select callback.
 */
using UnityEngine;

public class ItemAddExpData : ItemDataBase
{
    public int idx;
    public string title;
    public string heroIcon;
    public int exp;
    public int cost;
    public ItemButton.OnButtonIdxPressedDelegate delSelect;
}
