/*
 * Builds and shows the list of items dropped in a battle, where the player can pick one and sell
 * or store it. RefreshItemsByData turns each drop entry into a row for an equipment, a bag item or
 * a rune, marks the default row as selected and hands the rows to the base grid. Each row gets the
 * panel's sell and storage callbacks and the panel's own selection handler. The datas list and the
 * CurrentSelect index are shared state: OnSelectedClick uses a row's Id to index both datas and
 * the grid's _buttons.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("UI/Panels/PanelItemDropList")]
class PanelItemDropList : PanelGrid
{
    /// <summary>
    /// Invoked with the newly chosen index before the highlight moves, and only when the selection
    /// actually changes.
    /// </summary>
    public ItemButton.OnButtonIdxPressedDelegate ItemSelectedCallback;
    public ItemButton.OnButtonIdxPressedDelegate ItemSellCallBack;
    public ItemButton.OnButtonIdxPressedDelegate ItemStorageCallBack;

    /// <summary>
    /// Rebuilt on every RefreshItemsByData call; a drop whose definition lookup returns null adds
    /// no row here.
    /// </summary>
    protected List<ItemDataBase> datas = new List<ItemDataBase>();
    /// <summary>
    /// Index into datas and _buttons of the highlighted row.
    /// </summary>
    protected int CurrentSelect;
    /// <summary>
    /// index is the drop's position in the battle drop list; it is used both to fetch the equipment
    /// info and as the row Id.
    /// </summary>
    private void AddDropEquipments(int index)
    {
        var equipInfo = BattleLogManager.Instance.battleDropedManager.GetDropedEquipInfo(index);
        if (equipInfo != null)
        {
            var item = new ItemDropItemData();
            item.Title = EquipmentInfo.GetEquipmentName((AutoGenerate.Type.EquipName)equipInfo.EquipName);
            item.Id = index;

            item.Icon = EquipmentInfo.GetIconNameFromNameType(equipInfo.EquipName);
            item.ItemAtlasType = ConfigManager.ItemAtlasType.Item;

            // Equipment cannot be stored when the equipment store is full, regardless of which
            // piece it is.
            if (Level.Instance.PlayerRole.InvetoryManager.IsStoreFull())
                item.CannotStorageReason = ItemDropItem.ItemCannotStorageReason.EquipmentBagFull;
            else
                item.CannotStorageReason = ItemDropItem.ItemCannotStorageReason.None;

            // For example, a required level of 12 gives the label "Lv12".
            item.Level = "Lv" + equipInfo.RquiredLevel;

            item.BtnSellClickCallback = ItemSellCallBack;
            item.BtnStorageClickCallback = ItemStorageCallBack;
            item.BtnSelectedClickCallback = OnSelectedClick;

            datas.Add(item);
        }
    }

    /// <summary>
    /// Rows for bag items; storage is allowed only when the item bag can take one more item of this
    /// property's Id.
    /// </summary>
    private void AddDropBagItems(int index, int itemId)
    {
        var propery = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);
        if (propery != null)
        {
            var item = new ItemDropItemData();
            item.Title = Localization.instance.Get(propery.ItemName);
            item.Id = index;
            item.ItemAtlasType = ViewItemBag.GetAltasTypeByRelevanceType(propery.RelevanceType);
            item.Icon = propery.Icon;
            if (Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInOneItem(propery.Id))
                item.CannotStorageReason = ItemDropItem.ItemCannotStorageReason.None;
            else
                item.CannotStorageReason = ItemDropItem.ItemCannotStorageReason.BagItemFull;
            item.BtnSellClickCallback = ItemSellCallBack;
            item.BtnStorageClickCallback = ItemStorageCallBack;
            item.BtnSelectedClickCallback = OnSelectedClick;
            datas.Add(item);
        }
    }

    /// <summary>
    /// Public, unlike the other two builders; runes are checked against the item bag with the
    /// drop's raw itemId.
    /// </summary>
    public void AddDropRunes(int idx, int itemId)
    {
        var propery = RuneInfo.GetRunePropertyByItemId(itemId);
        if (propery != null)
        {
            var item = new ItemDropItemData();
            item.Title = RuneInfo.GetDisplayNameByRuneId(propery.Id);
            item.Id = idx;
            item.ItemAtlasType = ConfigManager.ItemAtlasType.Rune;
            item.Icon = RuneManager.GetRuneInfo(propery.Id).SpriteName;
            item.RuneLevel = propery.Level;
            if (Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInOneItem(itemId))
                item.CannotStorageReason = ItemDropItem.ItemCannotStorageReason.None;
            else
                item.CannotStorageReason = ItemDropItem.ItemCannotStorageReason.BagItemFull;
            item.BtnSellClickCallback = ItemSellCallBack;
            item.BtnStorageClickCallback = ItemStorageCallBack;
            item.BtnSelectedClickCallback = OnSelectedClick;
            datas.Add(item);
        }
    }

    /// <summary>
    /// idx is the clicked row's Id, which is its position in the drop list. For example, with
    /// CurrentSelect 0 and a click on 2: the callback gets 2, row 0 is unmarked in both its data
    /// and its button, and row 2 is marked. A click on the row already selected does nothing.
    /// </summary>
    private void OnSelectedClick(int idx)
    {
        if (CurrentSelect != idx)
        {
            if (ItemSelectedCallback != null)
                ItemSelectedCallback(idx);

            // The bound check covers a stale CurrentSelect left over from a longer earlier list.
            if (CurrentSelect < datas.Count)
            {
                ((ItemDropItemData)datas[CurrentSelect]).Selected = false;
                ((ItemDropItem)_buttons[CurrentSelect]).SetSelected(false);
            }
            CurrentSelect = idx;
            if (CurrentSelect < datas.Count)
            {
                ((ItemDropItemData)datas[CurrentSelect]).Selected = true;
                ((ItemDropItem)_buttons[CurrentSelect]).SetSelected(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds all rows from itemList; drop types outside the three handled cases add no row.
    /// </summary>
    public void RefreshItemsByData(List<BattleDropedManager.DropItemProperty> itemList, bool reposition, int defaultSel = 0)
    {
        datas.Clear();
        for (int i = 0; i < itemList.Count; i++)
        {
            var itemProperty = itemList[i];
            switch (itemProperty.dropType)
            {
                case BattleDropedManager.DropedType.Equip:
                    AddDropEquipments(i);
                    break;
                case BattleDropedManager.DropedType.Item:
                    AddDropBagItems(i, itemProperty.item.ItemId);
                    break;
                case BattleDropedManager.DropedType.Rune:
                    AddDropRunes(i, itemProperty.item.ItemId);
                    break;
            }
        }
        // The default selection must point at a built row; the data is then marked selected before
        // the base grid fills the buttons, so the highlight shows on first draw.
        DebugLog.Assert(defaultSel >= 0 && defaultSel < datas.Count);
        CurrentSelect = defaultSel;
        ((ItemDropItemData)datas[CurrentSelect]).Selected = true;

        // Passes the negation of reposition to the base grid.
        base.RefreshItemsByData(datas, !reposition);
    }

    /// <summary>
    /// Pairs the i-th row with the i-th button; buttons that are not drop-list items are left
    /// untouched.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            var item = _buttons[i] as ItemDropItem;
            if (item == null)
                continue;
            item.FillData(data[i] as ItemDropItemData);
        }
    }
}
