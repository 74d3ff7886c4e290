/*
 * Shows the barracks training queue: up to five entries in reverse queue order, each with a remove
 * callback. The slot filled last is marked as the one in training. The barracks is cached so
 * OnRemove can either cancel the soldier in production or remove a queued one.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelTroopTrainingSlotList")]
class PanelTroopTrainingSlotList : PanelGrid
{
    public ItemTroopTrainingQueueSlot curTrainingSlot;
    private BuildingBarracks _barracks;

    #region Methods for PanelTroopTrainingSlotList

    public void RefreshItemsByData(Role role, BuildingBarracks barracks)
    {
        _barracks = barracks;
        List<ItemDataBase> data = new List<ItemDataBase>();

        List<int> producingQueue = barracks.ProducingQueue;
        EncryptedList<int> producingNumList = barracks.ProducingNum;
        // Every entry shares the same status: 1 while the barracks is producing, 0 otherwise.
        int status = barracks.IsProducing ? 1 : 0;

        // The queue is walked from its end and indices 5 and above are skipped, so only queue
        // positions 0 to 4 appear, with position 0 placed last.
        for (int i = producingQueue.Count - 1; i >= 0; i--)
        {
            if (i >= 5)
            {
                continue;
            }
            
            int troopType = producingQueue[i];
            int num = producingNumList[i];

            ItemTrainingQueueSlotData tData = new ItemTrainingQueueSlotData();
            tData.troopType = troopType;
            tData.icon = ((TroopName)troopType).ToString() + "Icon";
            tData.count = num;
            tData.status = status;
            tData.delRemove = OnRemove;

            data.Add(tData);
        }

        // Cleared before the refresh; FillDataByItemData sets it again to the last filled slot.
        curTrainingSlot = null;

        RefreshItemsByData(data, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemTroopTrainingQueueSlot btn = _buttons[i] as ItemTroopTrainingQueueSlot;
            if (btn == null)
            {
                continue;
            }

            bool bTraining = false;
            // The last entry, queue position 0, is treated as training; every other slot hides its
            // progress.
            if (i == data.Count - 1)
            {
                bTraining = true;
                curTrainingSlot = btn;
            }
            else
            {
                btn.curTrainProgress.DeActive();
            }
            btn.FillData(data[i] as ItemTrainingQueueSlotData, bTraining);
        }
    }

    private void OnRemove(int type)
    {
        AudioManager.Instance.PlayClip("sfx_Trainning_click", AudioManager.AudioType.sfx, false, false);
        // A type equal to the one in production cancels that soldier; any other type is removed
        // from the queue.
        if (type == _barracks.ProducingSoldierType)
        {
            _barracks.RemoveProducingSoldier();
        }
        else
        {
            _barracks.RemoveSoldier(type);
        }
    }

    #endregion
}
