/*
 * FillData copies each field of an ItemTreasureData onto its widget and binds the select button,
 * which passes idx back to delSelect. Every widget field must be set in the prefab, because none
 * is checked for null.
 */
using UnityEngine;

/// <summary>
/// A crystal pack or resource pack of the treasure store: picture, amount, price, hints.
/// </summary>
[AddComponentMenu("UI/Items/ItemTreasureButton")]
class ItemTreasureButton : ItemBase
{
    public UISprite bg;
    public UISprite treasureIcon;
    public UILabel treasure;
    public UILabel cost;
    public UISprite costIcon;
    public UILabel hint;
    public UILabel state;
    public UILabel vipState;
    public ItemButton btnSelect;

    public void FillData(ItemTreasureData data)
    {
        bg.spriteName = data.bg;
        treasureIcon.spriteName = data.treasureIcon;
        treasure.text = data.treasure.ToString();
        cost.text = data.cost.ToString();
        costIcon.spriteName = data.costIcon;
        // A null or empty costIcon hides the icon's object, so the price label shows without a
        // currency picture.
        NGUITools.SetActive(costIcon.gameObject, !string.IsNullOrEmpty(data.costIcon));
        hint.text = data.hint;
        state.text = data.state;
        vipState.text = data.vipState;
        btnSelect.SetBtnCallback(data.idx, data.delSelect);
    }
}
