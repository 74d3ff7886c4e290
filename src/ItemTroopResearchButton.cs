using UnityEngine;

/// <summary>
/// A troop in the research list: icon, level, the research cost, or the building level it still
/// needs. A click opens the troop's upgrade info, where the research starts.
/// </summary>
[AddComponentMenu("UI/Items/ItemTroopResearchButton")]
class ItemTroopResearchButton : ItemBase
{
    public UISprite icon;
    public UILabel level;
    public UILabel cost;
    public UISprite costIcon;
    public UILabel requireInfo;
    public ItemButton btnSelect;

    private ItemTroopResearchData _data;

    public void FillData(ItemTroopResearchData data)
    {
        _data = data;
        icon.spriteName = data.icon;
        level.text = data.level.ToString();
        costIcon.spriteName = data.costIcon;

        bool bMax = data.level >= data.maxLevel;
        bool bLocked = data.requiredHightLvBuildingType > 0;
        NGUITools.SetActive(cost.transform.parent.gameObject, !bMax && !bLocked);
        cost.text = data.cost.ToString();
        NGUITools.SetActive(requireInfo.gameObject, bMax || bLocked);
        if (bMax)
        {
            requireInfo.text = Localization.instance.Get("MAX_LEVEL");
        }
        else if (bLocked)
        {
            // 2: 兵营等级不够, 1: 研究所等级不够
            string building = Localization.instance.Get(data.requiredHightLvBuildingType == 2 ? "Barracks_NAME" : "ResearchCenter_NAME");
            requireInfo.text = building + " Lv." + data.requiredLv;
        }
        btnSelect.SetBtnCallback(data.troopType, OnSelect);
    }

    private void OnSelect(int troopType)
    {
        ViewTroopUpgradeInfo view = UIManager.Instance.GetViewByType(typeof(ViewTroopUpgradeInfo)) as ViewTroopUpgradeInfo;
        view.OpenView(troopType, _data.researchCenter);
    }
}
