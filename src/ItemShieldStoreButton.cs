using AutoGenerate.Data;
using UnityEngine;

/// <summary>
/// A shield offer: its name, its price in crystals, and the buy button.
/// </summary>
[AddComponentMenu("UI/Items/ItemShieldStoreButton")]
class ItemShieldStoreButton : ItemBase
{
    public UILabel title;
    public UILabel cost;
    public ItemButton btnBuy;

    public void FillData(ItemDataBase data)
    {
        ShieldShopConfig config = data.objectData as ShieldShopConfig;
        title.text = Localization.instance.Get("STORE_SHIELD_" + config.ID);
        cost.text = config.Cost.ToString();
        btnBuy.SetBtnCallback(data.type, data.callback);
    }
}
