using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The property rows of the drop selected in the battle drop list.
/// </summary>
[AddComponentMenu("UI/Items/DropItemInfoPad")]
class DropItemInfoPad : ItemBase
{
    public PanelInventoryPropertyList propertyList;

    /// <summary>
    /// No rows (a drop without a property table) empties the list.
    /// </summary>
    public void FillData(List<ItemDataBase> datas)
    {
        propertyList.RefreshItemsByData(datas ?? new List<ItemDataBase>(), false);
    }
}
