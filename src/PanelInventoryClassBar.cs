/*
 * Shows one tab per InventoryFilterType value, each with the number of items that filter matches,
 * and forwards tab clicks to the linked PanelInventory. Init builds one InvetoryClassData per enum
 * value, in enum order, with a fixed icon and a localized name. RefreshData fills in quantities
 * from SortedCount, picks each tab's state from the inventory panel's currFilter, and then redraws
 * the grid. A click sets the inventory's filter first and redraws the bar after, so the selected
 * state follows the new filter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Display data for one filter tab; quantity and state are rewritten on every RefreshData.
/// </summary>
class InvetoryClassData : ItemDataBase
{
    /// <summary>
    /// Selected marks the inventory's current filter, Invalidate marks a filter with no items, and
    /// Normal covers every other tab.
    /// </summary>
    public enum State
    {
        Normal,
        Selected,
        Invalidate,
    }

    public InventoryFilterType FilterType;
    public string name;
    public int quantity;
    public string icon;
    public State state;
    public bool isNew = false;
    public ItemButton.OnButtonIdxPressedDelegate onClicked;
}
[AddComponentMenu("UI/Panels/PanelInventoryClassBar")]
class PanelInventoryClassBar : PanelGrid
{
    protected readonly List<ItemDataBase> datas = new List<ItemDataBase>();
    /// <summary>
    /// Every value of the enum, in declaration order; it fixes both the number of tabs and their
    /// order.
    /// </summary>
    protected static readonly InventoryFilterType[] FilterTypes = Enum.GetValues(typeof(InventoryFilterType)) as InventoryFilterType[];

    /// <summary>
    /// Set to false after each recount and back to true by Init.
    /// </summary>
    public static bool SortedInfoDirty = true;
    /// <summary>
    /// Item count per filter, recounted from the live inventory on each read of SortedCount.
    /// </summary>
    private Dictionary<InventoryFilterType, int> sortedCount = new Dictionary<InventoryFilterType, int>();

    public PanelInventory panelInventory;

    public Dictionary<InventoryFilterType, int> SortedCount
    {
        get
        {
            RecalculateSortedEquipmentList();
            return this.sortedCount;
        }
    }

    /// <summary>
    /// Zeroes every filter, sets All to the full item count, then adds each item to every other
    /// filter it belongs to. One item can therefore count in several tabs, and the tab totals can
    /// exceed All. Example: an item matching both HeroHp and Special adds 1 to each.
    /// </summary>
    void RecalculateSortedEquipmentList()
    {
        Role role = Level.Instance.PlayerRole;
        List<EquipmentInfo> list = role.InvetoryManager.GetEquipmentInfoList();
        foreach (InventoryFilterType filterType in FilterTypes)
        {
            sortedCount[filterType] = 0;
        }
        sortedCount[InventoryFilterType.All] = list.Count;
        foreach (EquipmentInfo item in list)
        {
            if (item.IsBelongFilter(InventoryFilterType.HeroHp))
                sortedCount[InventoryFilterType.HeroHp] = sortedCount[InventoryFilterType.HeroHp] + 1;

            if (item.IsBelongFilter(InventoryFilterType.HeroDps))
                sortedCount[InventoryFilterType.HeroDps] = sortedCount[InventoryFilterType.HeroDps] + 1;

            if (item.IsBelongFilter(InventoryFilterType.TroopHp))
                sortedCount[InventoryFilterType.TroopHp] = sortedCount[InventoryFilterType.TroopHp] + 1;

            if (item.IsBelongFilter(InventoryFilterType.TroopDps))
                sortedCount[InventoryFilterType.TroopDps] = sortedCount[InventoryFilterType.TroopDps] + 1;

            if (item.IsBelongFilter(InventoryFilterType.AddLuck))
                sortedCount[InventoryFilterType.AddLuck] = sortedCount[InventoryFilterType.AddLuck] + 1;

            if (item.IsBelongFilter(InventoryFilterType.Special))
                sortedCount[InventoryFilterType.Special] = sortedCount[InventoryFilterType.Special] + 1;
        }
        SortedInfoDirty = false;
    }

    /// <summary>
    /// Builds the tab data and gives each filter a zero count entry. The icon and name lookups
    /// throw for any enum value they do not list, so a new InventoryFilterType value needs a case
    /// in both.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        datas.Clear();
        for (int i = 0; i < FilterTypes.Length; i++)
        {
            sortedCount.Add(FilterTypes[i], 0);
            datas.Add(new InvetoryClassData
             {
                 FilterType = FilterTypes[i],
                 icon = GetFilterIconSpriteName(FilterTypes[i]),
                 name = GetFilterName(FilterTypes[i]),
                 onClicked = OnClassClick,
             });
        }
        SortedInfoDirty = true;
    }

    string GetFilterIconSpriteName(InventoryFilterType filterType)
    {
        switch (filterType)
        {
            case InventoryFilterType.All:
                return "Inventory";
            case InventoryFilterType.HeroHp:
                return "praise_of_elf_icon";
            case InventoryFilterType.HeroDps:
                return "judge_of_valkyrie_icon";
            case InventoryFilterType.TroopDps:
                return "spiders_bite_icon";
            case InventoryFilterType.TroopHp:
                return "shell_nerubis_icon";
            case InventoryFilterType.Special:
                return "azuresong_mageblade_icon";
            case InventoryFilterType.AddLuck:
                return "big_rabbits_paw_icon";
        }
        throw new Exception ("the type can not be found" + filterType);
    }

    string GetFilterName(InventoryFilterType filterType)
    {
        switch (filterType)
        {
            case InventoryFilterType.All:
                return Localization.instance.Get ("ALL");
            case InventoryFilterType.HeroHp:
                return Localization.instance.Get ("HP");
            case InventoryFilterType.HeroDps:
                return Localization.instance.Get ("DPS");
            case InventoryFilterType.TroopDps:
                return Localization.instance.Get ("DPS_BUFF");
            case InventoryFilterType.TroopHp:
                return Localization.instance.Get ("HP_BUFF");
            case InventoryFilterType.Special:
                return Localization.instance.Get("ClASS_SPECIAL");
            case InventoryFilterType.AddLuck:
                return Localization.instance.Get ("LUCK");
        }
        throw new Exception ("the type can not be found" + filterType);
    }

    /// <summary>
    /// Every tab reads SortedCount, so the inventory is recounted once per tab. The Selected check
    /// comes first, so the current filter stays selected even when it has zero items.
    /// </summary>
    public void RefreshData()
    {
        foreach (InvetoryClassData data in datas)
        {
            data.quantity = SortedCount[data.FilterType];
            if (panelInventory.currFilter == data.FilterType)
            {
                data.state = InvetoryClassData.State.Selected;
            }
            else if (data.quantity <= 0)
            {
                data.state = InvetoryClassData.State.Invalidate;
            }
            else
            {
                data.state = InvetoryClassData.State.Normal;
            }
        }
        RefreshItemsByData(datas, false);
    }

    /// <summary>
    /// Pairs data[i] with _buttons[i], skipping buttons that are not InventoryClassItemBtn.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            InventoryClassItemBtn btn = _buttons[i] as InventoryClassItemBtn;
            if (btn == null)
                continue;
            btn.FillData(data[i] as InvetoryClassData);
        }
    }


    /// <summary>
    /// The received index is cast straight to InventoryFilterType. The inventory filter is changed
    /// before RefreshData so that the new tab is the one marked Selected.
    /// </summary>
    protected void OnClassClick(int idx)
    {
        panelInventory.SetCurrentClass((InventoryFilterType)idx);
        RefreshData();
    }

}
