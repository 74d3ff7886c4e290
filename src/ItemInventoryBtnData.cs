using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// One piece of equipment in the inventory, as seen by one hero: inventroyType is the item's
/// inventory index (its EquipId), the bar and tip say whether that hero wears it.
/// </summary>
public class ItemInventoryBtnData : ItemDataBase
{
    public enum EquipBottomType
    {
        Green,  // 可装备
        Red,    // 已装备
        Hide,
    }

    public EquipmentInfo equipmentInfo;
    public int inventroyType = -1;
    public string heroIcon = string.Empty;
    public string equipTips = string.Empty;
    public EquipBottomType equipButtonBar = EquipBottomType.Green;
    public ItemButton.OnButtonIdxPressedDelegate onEquipButtonClick;
    public ItemButton.OnButtonIdxPressedDelegate onEquipSellClick;

    /// <summary>
    /// A slot with no equipment in it (the merchant before a draw).
    /// </summary>
    public static ItemInventoryBtnData EmptyEquipment
    {
        get { return new ItemInventoryBtnData(null, null, null, null) { equipButtonBar = EquipBottomType.Hide }; }
    }

    public ItemInventoryBtnData(EquipmentInfo info, HeroInfo hero, ItemButton.OnButtonIdxPressedDelegate onEquip, ItemButton.OnButtonIdxPressedDelegate onSell)
    {
        equipmentInfo = info;
        onEquipButtonClick = onEquip;
        onEquipSellClick = onSell;
        if (info == null)
        {
            return;
        }
        inventroyType = info.EquipId;
        if (hero != null && hero.EquipmentIndex == info.EquipId)
        {
            heroIcon = ((HeroName)hero.HeroName) + "Icon";
            equipButtonBar = EquipBottomType.Red;
            equipTips = Localization.instance.Get("EQUIPED");
        }
        else
        {
            equipButtonBar = EquipBottomType.Green;
            equipTips = Localization.instance.Get("EQUIP");
        }
    }
}
