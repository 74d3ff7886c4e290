/*
 * Grid of ItemBagCell buttons filled from ItemBagCellData, with access to a cell by position.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;

[AddComponentMenu("UI/Panels/PanelItemBagCell")]
class PanelItemBagCell : PanelGrid
{
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemBagCell btn = _buttons[i] as ItemBagCell;
            if (btn == null)
                continue;
            btn.FillData(data[i] as ItemBagCellData);
        }
    }

    /// <summary>
    /// Returns null when the button at that position is not an ItemBagCell.
    /// </summary>
    public ItemBagCell GetChild(int index)
    {
        return _buttons[index] as ItemBagCell;
    }

}
