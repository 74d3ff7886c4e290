using UnityEngine;

/// <summary>
/// A hero skill in the item-use view: icon, name, uses left of the total, and its recharge.
/// </summary>
[AddComponentMenu("UI/Items/ItemUseItemSkill")]
class ItemUseItemSkill : ItemBase
{
    public UISprite icon;
    public UILabel skillName;
    public UILabel count;
    public UISlider rechargeProgress;

    public void FillData(ItemUseItemSkillData data)
    {
        icon.spriteName = data.icon;
        skillName.text = data.skillName;
        count.text = data.skillAvalibleCount + "/" + data.skillTotalCount;
        // 满次数时不在充能
        rechargeProgress.sliderValue = data.rechargeTotalTime > 0 && data.skillAvalibleCount < data.skillTotalCount
            ? 1f - (float)data.rechargeTime / data.rechargeTotalTime : 0f;
    }
}
