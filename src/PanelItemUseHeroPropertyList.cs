/*
 * Fills a grid of hero-property buttons, pairing each data entry with the button at the same
 * position and skipping buttons of any other kind.
 */
using UnityEngine;
using System.Collections.Generic;


[AddComponentMenu("UI/Panels/PanelItemUseHeroPropertyList")]
class PanelItemUseHeroPropertyList : PanelGrid
{
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var item = _buttons[i] as ItemUseItemHeroProperty;
            if (item == null)
                continue;
            item.FillData(data[i] as ItemUseItemHeroPropertyData);
        }
    }
}
