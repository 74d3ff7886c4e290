using AutoGenerate.Data;
using UnityEngine;

/// <summary>
/// A rune offer: how many runes of which level, the price in crystals, and the buy button.
/// </summary>
[AddComponentMenu("UI/Items/ItemRuneStoreItem")]
class ItemRuneStoreItem : ItemBase
{
    public UILabel runeCount;
    public UILabel runeLevel;
    public UILabel cost;
    public ItemButton btnBuy;

    public void FillData(ItemDataBase data)
    {
        RuneStoreItem item = data.objectData as RuneStoreItem;
        runeCount.text = "x" + item.RuneCount;
        runeLevel.text = item.RuneLevel.ToString();
        cost.text = item.GemCost.ToString();
        btnBuy.SetBtnCallback(data.type, data.callback);
    }
}
