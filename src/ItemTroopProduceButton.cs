using UnityEngine;

/// <summary>
/// A troop the barracks can train: icon, level, cost, or the barracks level it needs. A press
/// trains one; holding keeps training while the queue takes more. The info button shows the troop.
/// </summary>
[AddComponentMenu("UI/Items/ItemTroopProduceButton")]
class ItemTroopProduceButton : ItemBase
{
    public UISprite icon;
    public UILabel lv;
    public UILabel cost;
    public UISprite costIcon;
    public UILabel requireInfo;
    public ItemButton btnTraining;
    public ItemButton btnInfo;

    public void FillData(ItemTroopTrainingData data)
    {
        icon.spriteName = data.icon;
        lv.text = data.lv.ToString();
        cost.text = data.cost.ToString();
        costIcon.spriteName = data.costIcon;
        NGUITools.SetActive(cost.transform.parent.gameObject, data.bUnLock);
        NGUITools.SetActive(requireInfo.gameObject, !data.bUnLock);
        requireInfo.text = data.requireInfo;
        btnTraining.SetBackgoundSprite(data.bUnLock ? NormalItemBackground : DisabledItemBackground);
        btnTraining.SetBtnCallback(data.troopType, data.delTraining);
        btnInfo.SetBtnCallback(data.troopType, data.delInfo);
    }

    public void SetBtnTrainingHoldSupport(bool supportHold)
    {
        btnTraining.EnableHold(supportHold);
    }
}
