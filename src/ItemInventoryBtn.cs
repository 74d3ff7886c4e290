/*
 * Fills one inventory cell from its ItemInventoryBtnData and keeps that data for GetData. Data
 * without equipment blanks the cell's text. The equip bar's visibility and sprite follow
 * equipButtonBar. The sell button appears only when there is equipment and a sell callback.
 */
using UnityEngine;

/// <summary>
/// An inventory cell: the equipment's icon and name, the icon of the hero wearing it, an equip
/// button coloured by its state and a sell button with the price.
/// </summary>
[AddComponentMenu("UI/Items/ItemInventoryBtn")]
class ItemInventoryBtn : ItemBase
{
    public UISprite icon;
    public UILabel equipName;
    public UISprite heroIcon;
    public ItemButton btnEquip;
    public UILabel equipTips;
    public ItemButton btnSell;
    public UILabel sellPrice;

    private ItemInventoryBtnData _data;

    public void FillData(ItemInventoryBtnData data)
    {
        _data = data;
        EquipmentInfo info = data.equipmentInfo;
        // With no equipment, the icon, name and price are blanked, so a reused cell shows nothing
        // from a previous fill.
        if (info == null)
        {
            icon.spriteName = string.Empty;
            equipName.text = string.Empty;
            sellPrice.text = string.Empty;
        }
        else
        {
            icon.spriteName = EquipmentInfo.GetIconNameFromNameType(info.EquipName);
            equipName.text = EquipmentInfo.GetColoredEquipNameByInfo(info);
            sellPrice.text = info.SellPrice.ToString();
        }

        heroIcon.spriteName = data.heroIcon;
        // The hero icon is hidden when no hero wears the item, because heroIcon is then empty.
        NGUITools.SetActive(heroIcon.gameObject, !string.IsNullOrEmpty(data.heroIcon));
        equipTips.text = data.equipTips;

        NGUITools.SetActive(btnEquip.gameObject, data.equipButtonBar != ItemInventoryBtnData.EquipBottomType.Hide);
        // A Red bar uses the red sprite; Green uses NormalItemBar.
        btnEquip.SetBackgoundSprite(data.equipButtonBar == ItemInventoryBtnData.EquipBottomType.Red ? "BtnItemBarRed" : NormalItemBar);
        // Both buttons pass inventroyType to their callback, which is the EquipId, or -1 for an
        // empty slot.
        btnEquip.SetBtnCallback(data.inventroyType, data.onEquipButtonClick);

        NGUITools.SetActive(btnSell.gameObject, info != null && data.onEquipSellClick != null);
        btnSell.SetBtnCallback(data.inventroyType, data.onEquipSellClick);
    }

    public ItemInventoryBtnData GetData()
    {
        return _data;
    }

    /// <summary>
    /// Resets only the two buttons; the labels and sprites keep their contents until the next
    /// FillData.
    /// </summary>
    public override void Reset()
    {
        btnEquip.Reset();
        btnSell.Reset();
    }

    /// <summary>
    /// Turns both buttons on or off, while SetBtnSellEnable below affects only the sell button.
    /// </summary>
    public override void SetBtnEnable(bool bEnable)
    {
        btnEquip.SetClickEnable(bEnable);
        btnSell.SetClickEnable(bEnable);
    }

    public void SetBtnSellEnable(bool bEnable)
    {
        btnSell.SetClickEnable(bEnable);
    }
}
