using AutoGenerate.Type;
using UnityEngine;

/// <summary>
/// The troop the research center is upgrading: icon, level to reach, and the finish-now button.
/// </summary>
[AddComponentMenu("UI/Items/ItemResearchingTroop")]
class ItemResearchingTroop : ItemBase
{
    public UISprite icon;
    public UILabel lv;
    public ItemCostSpeedButton finishNow;

    public void FillData(ItemResearchingTroopData data)
    {
        icon.spriteName = ((TroopName)data.troopType) + "Icon";
        lv.text = data.lv.ToString();
        finishNow.FillData(data.time, ResourceManager.NeedCostCrystal2Speed(data.time), data.delFinishNow);
    }
}
