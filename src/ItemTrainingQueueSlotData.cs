/*
 * ItemTroopTrainingQueueSlot reads this and passes troopType to delRemove when the remove button
 * is pressed.
 */
using UnityEngine;

public class ItemTrainingQueueSlotData : ItemDataBase
{
    public int troopType;
    public string icon;
    public int count;
    public int status;
    public ItemButton.OnButtonIdxPressedDelegate delRemove;
}
