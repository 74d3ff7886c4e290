/*
 * ItemTroopProduceButton reads this: bUnLock chooses between the cost and requireInfo and sets the
 * background, and both delegates get troopType as their index.
 */
using UnityEngine;

public class ItemTroopTrainingData : ItemDataBase
{
    public int troopType;
    public string icon;
    public int lv;
    public bool bUnLock;
    public string requireInfo;
    public int cost;
    public string costIcon;
    public ItemButton.OnButtonIdxPressedDelegate delTraining;
    public ItemButton.OnButtonIdxPressedDelegate delInfo;
}
