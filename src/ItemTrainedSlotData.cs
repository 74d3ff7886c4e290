/*
 * ItemTroopTrainedSlot reads this, and a troopType of -1 or a count of zero or less shows an empty
 * slot.
 */
using UnityEngine;

public class ItemTrainedSlotData : ItemDataBase
{
    public int troopType;
    public string icon;
    public int count;
    public int lv;
    public bool IsClanTroop;
    public ItemButton.OnButtonIdxPressedDelegate delInfo;
}
