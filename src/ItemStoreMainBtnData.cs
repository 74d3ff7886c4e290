/*
 * ItemStoreMainBtn reads this on each Refresh, and storeType is the index that delSel receives.
 */
using UnityEngine;

public class ItemStoreMainBtnData : ItemDataBase
{
    public int storeType;
    public string name;
    public string icon;
    public ItemButton.OnButtonIdxPressedDelegate delSel;
}
