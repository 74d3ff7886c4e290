using UnityEngine;

/// <summary>
/// A troop slot of the camp or clan castle lists: icon, count and level; a type of -1 is an empty
/// slot.
/// </summary>
[AddComponentMenu("UI/Items/ItemTroopTrainedSlot")]
class ItemTroopTrainedSlot : ItemBase
{
    public UISprite icon;
    public UILabel count;
    public UILabel lv;
    public ItemButton btnInfo;

    public void FillData(ItemTrainedSlotData data)
    {
        bool empty = data.troopType == -1 || data.count <= 0;
        NGUITools.SetActive(icon.gameObject, !empty);
        NGUITools.SetActive(count.gameObject, !empty);
        NGUITools.SetActive(lv.gameObject, !empty);
        if (empty)
        {
            return;
        }
        icon.spriteName = data.icon;
        count.text = "x" + data.count;
        lv.text = data.lv.ToString();
        if (btnInfo != null)
        {
            btnInfo.SetBtnCallback(data.troopType, data.delInfo);
        }
    }
}
