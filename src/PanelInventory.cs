/*
 * Drives the inventory grid: it lists the player's equipment that matches a filter and handles
 * equipping and selling from each row. RefreshItemsByData(hero, filter) rebuilds _datas and binds
 * every row to OnEquipClicked and OnSellEquipClick, and grid buttons are matched to _datas by
 * position. Selling goes through a confirmation box. Its callback, OnSellEquipConfirm, sells the
 * item, removes the row or rebuilds the list, and refreshes the linked class bar and the inventory
 * count. Equipping updates the affected rows in place instead of rebuilding. _role and _hero are
 * set by the rebuild, so it must run before any row callback fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Type;
using UnityEngine;

[AddComponentMenu("UI/Panels/PanelInventory")]
class PanelInventory : PanelGrid
{
    /// <summary>
    /// Row data in display order; entry i belongs to grid button i, and every row-index lookup
    /// below relies on that pairing.
    /// </summary>
    List<ItemDataBase> _datas = new List<ItemDataBase>();

    /// <summary>
    /// Player role cached by the rebuild; the sell and equip handlers read its InvetoryManager.
    /// </summary>
    Role _role;
    /// <summary>
    /// Hero the rows are built against; the rebuild replaces null with the active hero's info.
    /// </summary>
    HeroInfo _hero;

    /// <summary>
    /// Filter last chosen through SetCurrentClass; the class bar compares against it to mark the
    /// selected tab. Calling the rebuild directly with another filter does not change it.
    /// </summary>
    [HideInInspector]
    public InventoryFilterType currFilter;

    /// <summary>
    /// Class bar whose counts and tab states are refreshed after every sale.
    /// </summary>
    public PanelInventoryClassBar classBar;

    /// <summary>
    /// Rebuilds every row from the full equipment list, keeping only items for which
    /// IsBelongFilter(filter) holds, and shows the empty-inventory tip when nothing matches.
    /// </summary>
    public void RefreshItemsByData(HeroInfo hero, InventoryFilterType filter)
    {
        // Passing null falls back to the info of the role's active hero.
        _hero = hero ?? Level.Instance.PlayerRole.CurActiveHeroInfo();
        _role = Level.Instance.PlayerRole;
        _datas.Clear();
        List<EquipmentInfo> equipList = Level.Instance.PlayerRole.InvetoryManager.GetEquipmentInfoList();
        foreach (EquipmentInfo item in equipList)
        {
            if (!item.IsBelongFilter(filter))
                continue;
            ItemInventoryBtnData data = new ItemInventoryBtnData(item, _hero,
                OnEquipClicked, OnSellEquipClick);
            _datas.Add(data);
        }
        ViewInventoryMain view = UIManager.Instance.GetViewByType(typeof(ViewInventoryMain)) as ViewInventoryMain;
        if (view != null)
        {
            // The tip is shown exactly when no equipment matches, so it also appears for a filter
            // with no matches on a non-empty inventory.
            view.noneEquipTips.gameObject.SetActive(_datas.Count <= 0);
        }
        // Hands the rebuilt list to the list-based overload of the grid.
        RefreshItemsByData(_datas, false);
    }

    /// <summary>
    /// Pairs data[i] with _buttons[i]; buttons of another type are skipped. Only the first row gets
    /// a tip event, since RegiestTipEvent acts on index 0 alone.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemInventoryBtn btn = _buttons[i] as ItemInventoryBtn;
            if (btn == null)
                continue;
            btn.FillData(data[i] as ItemInventoryBtnData);
            RegiestTipEvent(btn, i);
        }
    }

    /// <summary>
    /// Builds the sell confirmation text and opens a cost dialog; equipIdx is handed to the dialog
    /// so that OnSellEquipConfirm receives the same index on OK.
    /// </summary>
    void OnSellEquipClick(int equipIdx)
    {
        ItemInventoryBtnData data = GetItemByEquipIdx(equipIdx).GetData() as ItemInventoryBtnData;
        if (data == null)
            return;
		string requireTip = string.Empty;
		// If any hero's package holds this item, a red warning line naming the first such hero is
		// placed above the question.
		ArrayList list = HeroManager.getHeroList ();
		foreach (HeroBase j in list) {
			if (j.EquipmentPackage.EquipmentIndex == equipIdx) {
				requireTip = "[ff2325]" + Localization.instance.Get ("ITEM_BEEN_EQUIPED_BY").TranTextBySymbol ("&b&", 
					Localization.instance.Get ("HERO_NAME_" + j.HeroName)) + "[-]\n";
				break;
			}
		}
		// The item name is quoted and substituted for the &b& marker in the question.
		requireTip += Localization.instance.Get ("ARE_YOU_SURE_SELL").TranTextBySymbol ("&b&", 
			"\"" + EquipmentInfo.GetEquipmentName ((EquipName)data.equipmentInfo.EquipName) + "\"");
		MessageBoxManager.Instance.OpenMessageBoxCostOkCancel(Localization.instance.Get("SELL_ITEM"), requireTip, data.equipmentInfo.SellPrice.ToString(), "Gold",   
			data.equipmentInfo.SellPrice.ToString(), "Energy", Localization.instance.Get("OKAY"), Localization.instance.Get("CANCEL"),
			OnSellEquipConfirm, equipIdx);
    }

    /// <summary>
    /// Runs after the player confirms: it logs, sells the item, then updates the grid, the class
    /// bar and the inventory count, and plays the sale sound.
    /// </summary>
    void OnSellEquipConfirm(int equipIdx)
    {
        InventoryManager manager = _role.InvetoryManager;
        EquipmentInfo equipInfo = manager.GetEquipmentInfo(equipIdx);
        // The analytics event is skipped when the index no longer resolves to equipment, but the
        // sale call below still runs.
        if (equipInfo != null)
        {
            NativeBridges.LogEventWithParam(UserLogEventDefine.ITEM_SALE,"Type", ((EquipName)equipInfo.EquipName).ToString());
        }
        manager.SellEquipmentInBagById(equipIdx);
        // The row is found through _datas, which selling does not touch, so the lookup still works
        // after the item has left the bag.
        int i = GetItemIdxByEquipedInventoryIdx(equipIdx);
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangePlayerInfo));
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUpdateEquipmentSlotCount));
        // With more than one row, the sold row is removed in place. Selling the last visible row
        // instead switches to All and rebuilds, so the grid is not left empty under a filter.
        if (_datas.Count > 1)
        {
            _datas.RemoveAt(i);
            RemoveItem(i);
        }
        else
        {
            SetCurrentClass(InventoryFilterType.All);
            // SetCurrentClass refreshes only when the filter changes, so this call rebuilds even
            // if All was already selected. Example: with currFilter HeroHp the grid is rebuilt
            // twice; with All, once.
            RefreshItemsByData(_hero, InventoryFilterType.All);
        }
        // Per-filter counts changed with the sale, so the bar's quantities and tab states are
        // recomputed.
        classBar.RefreshData();

        ViewInventoryMain view = UIManager.Instance.GetViewByType(typeof(ViewInventoryMain)) as ViewInventoryMain;
        if (view != null)
        {
            view.SetInventoryCount(manager.EquipmentCount, manager.CurrentSlot);
        }

        AudioManager.Instance.PlayClip("sfx_item_sold", AudioManager.AudioType.sfx, false, false);
    }

    /// <summary>
    /// Returns the position in _datas of the row whose inventroyType equals idx, or -1 when no row
    /// matches.
    /// </summary>
    int GetItemIdxByEquipedInventoryIdx(int idx)
    {
        for (int i = 0; i < _datas.Count; i++)
        {
            ItemInventoryBtnData data = _datas[i] as ItemInventoryBtnData;
            if (data != null
                && data.inventroyType == idx)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Equips the clicked item on the panel's hero, but only while the scene is in Building mode,
    /// and updates the rows of the old and new item without rebuilding the list.
    /// </summary>
    void OnEquipClicked(int idx)
    {
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building)
            return;

        // With no hero info, the role's active hero is used; otherwise the hero is looked up by
        // the info's name.
        HeroBase hero = _hero == null ? _role.CurActiveHero : HeroManager.GetHeroByName((HeroName)_hero.HeroName);
        if (hero == null)
            return;

        InventoryManager manager = _role.InvetoryManager;
        EquipmentInfo info = manager.GetEquipmentInfo(idx);

        // Read before ChangeEquip so the row of the previously equipped item can be reset
        // afterwards; a negative value skips that reset.
        int oldEquipIdx = hero.EquipmentPackage.EquipmentIndex;
        // When the item cannot be set, one message is shown and nothing changes. A hero-only lock
        // is reported first, then EquipType 6, and any other case shows the required level in
        // place of &n&.
        if (!hero.CanSetEquipment(info))
        {
            if (info.IsLockByHeroOnly(hero.Info))
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("EQUIP_CANT_EQUIP_SPECIAL"), LeTextAnimatorManager.Red, false, 0);
            }
            else if (info.EquipType == 6)
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("ITEM_CANT_EQUIP_LUCK"), LeTextAnimatorManager.Red, false, 0);
            }
            else
            {
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_ITEM_REQUIREMENT").TranTextBySymbol("&n&", info.RquiredLevel.ToString()), LeTextAnimatorManager.Red, false, 0);
            }
            return;
        }
        hero.EquipmentPackage.ChangeEquip((int)hero.HeroName, idx, false);
        if (oldEquipIdx >= 0)
        {
            ItemInventoryBtn oldEquipedBtn = GetItemByEquipIdx(oldEquipIdx);
            if (oldEquipedBtn != null)
            {
                ItemInventoryBtnData data = oldEquipedBtn.GetData() as ItemInventoryBtnData;
                if (data != null)
                {
                    data.heroIcon = string.Empty;
                    data.equipButtonBar = ItemInventoryBtnData.EquipBottomType.Green;
                    data.equipTips = Localization.instance.Get("EQUIP");
                    oldEquipedBtn.FillData(data);
                }
            }
        }
        // If the clicked item was already on this hero, the old and new rows are the same button:
        // it is first reset, then marked equipped again, so it ends up equipped.
        ItemInventoryBtn newEquipBtn = GetItemByEquipIdx(idx);
        if (newEquipBtn != null)
        {
            ItemInventoryBtnData data = newEquipBtn.GetData() as ItemInventoryBtnData;
            if (data != null)
            {
                // The icon name is the hero name followed by Icon. The equip sound plays only when
                // the new row is on screen.
                data.heroIcon = hero.HeroName.ToString() + "Icon";
                data.equipButtonBar = ItemInventoryBtnData.EquipBottomType.Red;
                data.equipTips = Localization.instance.Get("EQUIPED");
                newEquipBtn.FillData(data);
            }
            AudioManager.Instance.PlayClip("sfx_hero_equip", AudioManager.AudioType.sfx, false, false);
        }

        // The analytics event is sent once the item is equipped, whether or not its row is shown.
        var dic = new Dictionary<string, string>();
        dic["Hero"] = hero.HeroName.ToString();
        dic["Type"] = ((EquipName)info.EquipName).ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.ITEM_EQUIP, dic);

    }

    /// <summary>
    /// Scans the buttons in step with _datas and returns the first one whose data has inventroyType
    /// equal to the given index, or null.
    /// </summary>
    ItemInventoryBtn GetItemByEquipIdx(int equipedInventoryIdx)
    {
        for (int i = 0; i < _datas.Count; i++)
        {
            ItemInventoryBtn btn = _buttons[i] as ItemInventoryBtn;
            if (btn != null)
            {
                ItemInventoryBtnData data = btn.GetData() as ItemInventoryBtnData;
                if (data != null
                    && data.inventroyType == equipedInventoryIdx)
                    return btn;
            }
        }
        
        return null;
    }

    /// <summary>
    /// Registers the equip-slot tip only for the button at position 0; other positions are ignored.
    /// </summary>
    protected void RegiestTipEvent(ItemInventoryBtn btn, int type)
    {
        if (type == 0)
        {
            EventButton e = GetBtnComponent(btn);
            e.RegiestTipEvent(TipButtonType.BtnEquipSlot1);
        }
    }

    /// <summary>
    /// Returns the button's EventButton, adding one the first time so later calls reuse it.
    /// </summary>
    protected EventButton GetBtnComponent(ItemInventoryBtn btn)
    {
        EventButton e = btn.GetComponent<EventButton>();
        if (e == null)
        {
            e = btn.gameObject.AddComponent<EventButton>();
        }
        return e;
    }

    /// <summary>
    /// Changes the filter and rebuilds only when the new value differs from currFilter; passing the
    /// same value does nothing.
    /// </summary>
    public void SetCurrentClass(InventoryFilterType idx)
    {
        if (currFilter != idx)
        {
            currFilter = idx;
            RefreshItemsByData(_hero, idx);
        }
    }
}
