/*
 * Fills each VIP button in the grid with its data by index, activating it first. Entries that are
 * not VIP button data, and slots without an ItemVipButton, are skipped and left as they were.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelVipButton")]
class PanelVipButton : PanelGrid
{
    #region Methods for PanelVipButton

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemVipButtonData tData = data[i] as ItemVipButtonData;

            if (tData == null)
            {
                continue;
            }

            ItemVipButton btn = _buttons[i] as ItemVipButton;
            if (btn == null)
            {
                continue;
            }
            btn.Active();
            btn.FillData(tData);
        }
    }

    #endregion
}
