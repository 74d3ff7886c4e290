using UnityEngine;

/// <summary>
/// A VIP level tab; the selected one is checked, a click shows that level.
/// </summary>
[AddComponentMenu("UI/Items/ItemVipButton")]
class ItemVipButton : ItemBase
{
    public UILabel title;
    public UICheckbox selected;
    public ItemButton btn;

    public void FillData(ItemVipButtonData data)
    {
        title.text = data.Title;
        selected.isChecked = data.Selected;
        btn.SetBtnCallback(data.vipLevel, data.Func);
    }
}
