using UnityEngine;

/// <summary>
/// A slot of the barracks' training queue: icon, count, a remove button, and the progress bar of
/// the troop in training.
/// </summary>
[AddComponentMenu("UI/Items/ItemTroopTrainingQueueSlot")]
class ItemTroopTrainingQueueSlot : ItemBase
{
    public UISprite icon;
    public UILabel count;
    public ItemButton btnRemove;
    public ItemProgressBar curTrainProgress;

    public void FillData(ItemTrainingQueueSlotData data, bool bTraining)
    {
        icon.spriteName = data.icon;
        count.text = "x" + data.count;
        btnRemove.SetBtnCallback(data.troopType, data.delRemove);
        if (bTraining)
        {
            curTrainProgress.Active();
        }
        else
        {
            curTrainProgress.DeActive();
        }
    }
}
