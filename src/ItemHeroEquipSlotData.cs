/*
 * Row data for a hero equipment slot, with lists giving each added property's title, value and
 * sign.
 */
using UnityEngine;

using System.Collections.Generic;

public class ItemHeroEquipSlotData : ItemDataBase
{
    public int epuipType;   // 0或以下为空槽
    public string icon;
    public string epuipName;
    public string epuipOnlyOwner;
    /// <summary>
    /// These lists start empty rather than null, so entries can be added right away.
    /// </summary>
    public List<string> addedTitle = new List<string>();
    public List<string> addedValue = new List<string>();
    public List<bool> addedPositive = new List<bool>();
    public ItemButton.OnButtonIdxPressedDelegate delSel;
}
