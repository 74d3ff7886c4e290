/*
 * Grid of ItemBagGrid buttons filled from ItemBagGridData, with lookups between a position and its
 * button.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelItemBagGrid")]
class PanelItemBagGrid : PanelGrid
{
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemBagGrid btn = _buttons[i] as ItemBagGrid;
            if (btn == null)
                continue;
            btn.FillData(data[i] as ItemBagGridData);
        }
    }

    public ItemBagGrid GetChild(int i)
    {
        return _buttons[i] as ItemBagGrid;
    }

    /// <summary>
    /// Returns the position of the button whose GameObject is o, or -1 when none matches.
    /// </summary>
    public int GetChildIndex(GameObject o)
    {
        for (int i = 0; i < _buttons.Count; i++)
        {
            if (_buttons[i].gameObject == o)
                return i;
        }
        return -1;
    }
}
