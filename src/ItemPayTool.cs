using AutoGenerate.Data;
using AutoGenerate.Type;
using LeLocalization;
using UnityEngine;

/// <summary>
/// A row of the pay-tools store: a shield, or a paid boost with the time its buff has left.
/// </summary>
[AddComponentMenu("UI/Items/ItemPayTool")]
class ItemPayTool : ItemBase
{
    public UISprite icon;
    public UILabel title;
    public UILabel leftTime;
    public UILabel cost;
    public UISprite costIcon;
    public ItemButton btnBuy;

    public void FillData(ItemDataBase data)
    {
        ShieldShopConfig shield = data.objectData as ShieldShopConfig;
        if (shield != null)
        {
            title.text = Localization.instance.Get("STORE_SHIELD_" + shield.ID);
            cost.text = shield.Cost.ToString();
            costIcon.spriteName = ResourceManager.GetCostTypeIcon(CostType.Crystal);
            leftTime.text = string.Empty;
        }
        else
        {
            PayPropsDefines tool = data.objectData as PayPropsDefines;
            title.text = Dynamic.Get(tool.PayPropsType + "_NAME");
            cost.text = tool.Cost.ToString();
            costIcon.spriteName = ResourceManager.GetCostTypeIcon(tool.CostType);
            icon.spriteName = PanelPayToolsStore.GetPayToolsIcon(tool.PayPropsType);
            // A boost in use shows its time left; it cannot be bought again until it runs out.
            long time = PanelPayToolsStore.GetToolBuffLeftTime((int)tool.PayPropsType);
            leftTime.text = time > 0 ? TimerManager.SecondFormatToString(time) : string.Empty;
        }
        btnBuy.SetBtnCallback(data.type, data.callback);
    }
}
