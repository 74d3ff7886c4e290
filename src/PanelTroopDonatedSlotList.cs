/*
 * Fills the donated-troop grid from the player's clan soldier list, one slot per entry. It then
 * pads with empty slots up to fifteen, and the base grid refresh calls FillDataByItemData to hand
 * each slot its data by index.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopDonatedSlotList")]
class PanelTroopDonatedSlotList : PanelGrid
{
    #region Methods for PanelTroopDonatedSlotList

    public void RefreshItemsByData()
    {
        List<ItemDataBase> data = new List<ItemDataBase>();

        List<DropedTroopInfo> soldierInfoList = Level.Instance.PlayerRole.ClanManager.soldierInfoList;

        for (int i = 0; i < soldierInfoList.Count; i++)
        {
            int troopType = soldierInfoList[i].type;
            int num = soldierInfoList[i].number;

            ItemTrainedSlotData tData = new ItemTrainedSlotData();
            // An entry with zero or fewer troops keeps its icon, count and level but gets troop
            // type -1.
            if (num > 0)
            {
                tData.troopType = troopType;
            }
            else
            {
                tData.troopType = -1;
            }
            tData.icon = ((TroopName)troopType).ToString() + "Icon";
            tData.count = num;
            tData.lv = soldierInfoList[i].lv;
            data.Add(tData);
        }

        // Padding only adds entries up to 15; a longer soldier list is kept whole. Padding slots
        // use troop type 0 and an empty icon.
        for (int i = data.Count; i < 15; i++)
        {
            ItemTrainedSlotData tData = new ItemTrainedSlotData();
            tData.troopType = 0;
            tData.count = 0;
            tData.icon = string.Empty;
            data.Add(tData);
        }

        RefreshItemsByData(data, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemTroopTrainedSlot btn = _buttons[i] as ItemTroopTrainedSlot;
            if (btn == null)
            {
                continue;
            }
            btn.FillData(data[i] as ItemTrainedSlotData);
        }
    }

    #endregion
}
