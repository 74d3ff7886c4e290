/*
 * Builds the slots for dropped troops. There is one slot per troop type with a nonzero count, then
 * an optional alliance-troop slot, then an optional hero slot, padded with empty slots to nine.
 * The base grid refresh then fills each ItemTroopTrainedSlot by index.
 */
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopDropedSlotList")]
class PanelTroopDropedSlotList : PanelGrid
{
    #region Methods for PanelTroopDropedSlotList

    public void RefreshItemsByData(List<DropedTroopInfo> dropedTroopInfos, bool isDropAllianceTroop = false, DropedHeroInfo dropedHero = null)
    {
        List<ItemDataBase> data = new List<ItemDataBase>();

        if (dropedTroopInfos != null)
        {
            for (int i = 0; i < dropedTroopInfos.Count; i++)
            {
                int troopType = dropedTroopInfos[i].type;
                int num = dropedTroopInfos[i].number;

                // Types with a count of zero get no slot; a negative count still gets one.
                if (num == 0)
                {
                    continue;
                }

                ItemTrainedSlotData tData = new ItemTrainedSlotData();
                tData.troopType = troopType;
                tData.icon = ((TroopName) troopType).ToString() + "Icon";
                tData.count = num;
                tData.lv = dropedTroopInfos[i].lv;
                data.Add(tData);
            }
        }


        if (isDropAllianceTroop)
        {
            // The alliance slot sets only its flag and icon; its type, count and level keep their
            // defaults.
            var people = new ItemTrainedSlotData();
            people.IsClanTroop = true;
            people.icon = "Allies";
            data.Add(people);
        }

        // The hero slot reuses troopType for the hero's type and takes its icon name from
        // HeroName. A type of zero or less means no hero slot.
        if (dropedHero != null && dropedHero.type > 0)
        {
            ItemTrainedSlotData tData = new ItemTrainedSlotData();
            tData.troopType = dropedHero.type;
            tData.icon = ((HeroName) dropedHero.type).ToString() + "Icon";
            tData.count = 0;
            data.Add(tData);
        }

        // Padding slots use troop type -1. Nothing is removed when there are already nine or more
        // entries.
        for (int i = data.Count; i < 9; i++)
        {
            ItemTrainedSlotData tData = new ItemTrainedSlotData();
            tData.troopType = -1;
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
