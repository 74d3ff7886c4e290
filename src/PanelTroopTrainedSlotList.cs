/*
 * Shows the troops currently in the role's camps, one slot per type with a positive count. It then
 * adds empty slots so the total equals the number of types GetTroops returned. The base grid
 * refresh fills each slot by index.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopTrainedSlotList")]
class PanelTroopTrainedSlotList : PanelGrid
{
    #region Methods for PanelTroopTrainedSlotList

    public void RefreshItemsByData(Role role)
    {
        List<ItemDataBase> data = new List<ItemDataBase>();

        List<int> troopType;
        List<int> countList;

        role.CampManager.GetTroops(out troopType, out countList);

        for (int i = 0; i < troopType.Count; i++)
        {
            int type = troopType[i];
            int num = countList[i];
            ItemTrainedSlotData tData = new ItemTrainedSlotData();
            if (num <= 0)
            {
                continue;
            }
            tData.troopType = type;
            tData.icon = ((TroopName)type).ToString() + "Icon";
            tData.count = num;
            tData.lv = role.ResearchCenterManager.GetTroopData(type).Level;

            data.Add(tData);
        }

        // Example: five types with two at zero give three filled slots and two empty ones, so the
        // grid keeps one slot per type. Empty slots use type -1 and an empty icon.
        for (int i = 0,count= troopType.Count - data.Count; i < count; i++)
        {
            ItemTrainedSlotData tData = new ItemTrainedSlotData();
            tData.troopType = -1;
            tData.icon = string.Empty;
            tData.count = 0;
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
