/*
 * Lets the player equip, remove or unlock a rune slot that belongs either to a building, which has
 * one slot at index 0, or to a hero, whose slots are browsed with page buttons. OpenByBuilding and
 * OpenByHeroRune record the owner, pick the operation that fits the current slot's state, label
 * the operate button with it, and fill the grid with runes that owner can use, selecting the first
 * one. The operate button dispatches on that stored operation. Equipping sends a request straight
 * away, while unlocking and removing go through a soul price dialog, a soul cost check and then a
 * request. Rune result messages received while the view is enabled reopen it to show the new slot
 * state.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using UnityEngine;

/// <summary>
/// 符文装备或拿下界面
/// </summary>
[AddComponentMenu("UI/Views/ViewRuneEquip")]
class ViewRuneEquip : ViewBase
{
    /// <summary>
    /// Sprite names for a highlighted grid cell background and a normal one.
    /// </summary>
    protected const string CellBackgroundSelected = "ItemClassSel";
    protected const string CellBackgroundNormal = "ItemClassDisable";

    public ItemRuneButton ButtonCurrentRune;
    public ItemRuneButton ButtonSelectRune;
    public ItemButton ButtonOperate;
    public UILabel LabelCurrentRuneSlotStatus;
    public UILabel LabelViewTitle;

    public UILabel LabelUnlockSoul;
    public GameObject UnlockSoulRoot;
    public PanelItemBagCell PanelRuneCell;
    public ItemPosAnchorAdjuster SoulAdjuster;

    public UILabel LabelNoRuneEquip;

    public GameObject RootSelectRune;
    public ItemButton ButtonPageUp;
    public ItemButton ButtonPageDown;

    private enum PageButtonType
    {
        PageUp,
        PageDown
    }

    /// <summary>
    /// Operation chosen for the current slot. It also serves as the operate button's callback index
    /// and tells IsHeroOperation whether the hero or the building fields apply.
    /// </summary>
    RuneMsg.RuneOperateType _runeOperate;
    /// <summary>
    /// Set to false only for a locked hero slot whose unlock level the hero has not reached;
    /// building slots always show the button.
    /// </summary>
    private bool _showOperateButton = false;

    private BuildingBase _building;
    private HeroBase _hero;
    private int _heroSlotIdx;
    //Building or hero, which runeSlot owner belongs to
    private object _owner;

    /// <summary>
    /// Grid index of the highlighted cell, or -1 when none is highlighted.
    /// </summary>
    private int curSel;
    /// <summary>
    /// Id of the rune picked in the grid; -1 means nothing is picked, and both equip branches then
    /// send no request.
    /// </summary>
    private int curSelectedRuneId = -1;

    /// <summary>
    /// One entry per usable rune in the order the bag manager returns them; the indexes match the
    /// grid children that OnGridItemClicked highlights.
    /// </summary>
    private List<ItemDataBase> cellDatas = new List<ItemDataBase>();

    /// <summary>
    /// The dimmed background is hidden only at the 3:2 screen resolution.
    /// </summary>
    public override bool IsShowBackground()
    {
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    /// <summary>
    /// Clears the selection before rebuilding so no highlight or rune id carries over from a
    /// previous owner or slot.
    /// </summary>
    private void RefreshRuneData(object owner)
    {
        curSel = -1;
        curSelectedRuneId = -1;

        _owner = owner;
        RefreshOwnedRuneGrid();
    }

    private void RefreshOwnedRuneGrid()
    {
        // The owner, a building or a hero, decides which runes in the bag are offered.
        List<RuneInfo> runeList = Level.Instance.PlayerRole.ItemBagManager.GetCanUsedRuneItems(_owner);
        int count = runeList.Count;
        LabelNoRuneEquip.gameObject.SetActive(count <= 0);
        int idx = 0;
        cellDatas.Clear();
        for (int i = 0; i < count; i++)
        {
            ItemBagCellData cellData = new ItemBagCellData();
            cellData.GridPos = idx++;
            cellData.ItemId = runeList[i].id;
            cellData.Icon = runeList[i].SpriteName;
            // RefreshRuneData has just set curSel to -1, so every cell starts with the normal
            // background until the first cell is selected.
            cellData.Background = cellData.GridPos == curSel ? CellBackgroundSelected : CellBackgroundNormal;
            cellData.ItemAtlasType = ConfigManager.ItemAtlasType.Rune;
            cellData.onClickedFunc = OnGridItemClicked;
            cellData.ShowNewIndicator = false;
            cellData.RuneLevel = runeList[i].runeProperty.Level;
            // The count is looked up by the rune's item id, so a label such as "x3" means three of
            // that item are in the bag.
            int itemId = RuneInfo.GetItemProperty(cellData.ItemId).Id;
            cellData.Count = "x" + Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(itemId);
            cellDatas.Add(cellData);
        }

		Debug.LogWarning(cellDatas.Count);
        PanelRuneCell.RefreshItemsByData(cellDatas, false);

        UIPanel uiPanel = PanelRuneCell.GetComponent<UIPanel>();
        if (uiPanel != null)
        {
            // Forces the same panel position and clip area on every rebuild: a 500 by 500 area
            // centred at (186, -250).
            uiPanel.transform.localPosition = new Vector3(68f, 200f, -1f);
            uiPanel.clipRange = new Vector4(186, -250, 500, 500);
        }
        UIDraggablePanel draggablePanel = PanelRuneCell.GetComponent<UIDraggablePanel>();
        if (draggablePanel != null)
        {
            // Snaps the content back inside the clip area at once and stops spring motion, so a
            // rebuilt list starts at rest.
            draggablePanel.RestrictWithinBounds(true);
            draggablePanel.DisableSpring();
        }

        //select first
        OnGridItemClicked(0);
    }

    /// <summary>
    /// With an empty grid the call for cell 0 lands in the first branch, which hides the selection
    /// panel; curSelectedRuneId stays at the -1 set by RefreshRuneData, so equipping is refused.
    /// </summary>
    private void OnGridItemClicked(int idx)
    {
        if (idx >= cellDatas.Count)
        {
            ButtonSelectRune.SetByRuneId(-1);
            RootSelectRune.gameObject.SetActive(false);
            return;
        }

        RootSelectRune.gameObject.SetActive(true);

        ItemBagCellData cellData = cellDatas[idx] as ItemBagCellData;
        int runeId = cellData.ItemId;
        ButtonSelectRune.gameObject.SetActive(true);
        ButtonSelectRune.SetByRuneId(runeId);
        curSelectedRuneId = runeId;
        // Removes the highlight from the previous cell only when a different cell is clicked, so
        // clicking the same cell twice keeps it highlighted.
        if (curSel >= 0 && curSel != idx)
        {
            PanelRuneCell.GetChild(curSel).SetSel(false);
        }
        curSel = idx;
        PanelRuneCell.GetChild(curSel).SetSel(true);
    }

    /// <summary>
    /// A building has only slot 0, so the page buttons are hidden. A locked building slot logs an
    /// error and returns before the operate button, the title and the grid are updated.
    /// </summary>
    public void OpenByBuilding(BuildingBase building)
    {
        ActiveAnim(true);
        Debug.Log("open by building:" + building.BuildingName);
        ButtonPageUp.gameObject.SetActive(false);
        ButtonPageDown.gameObject.SetActive(false);
        _building = building;
        RuneSlot slot = _building.runeManager.GetSlotAtIdx(0);
        ButtonCurrentRune.SetBySlot(slot, null, 0);
        if (slot.Islock())
        {
            Debug.LogError("Building Slot should not be locked!");
            return;
        }
        if (!slot.HasRuneInSlot())
        {
            _runeOperate = RuneMsg.RuneOperateType.EuiptBuildingRune;
            LabelCurrentRuneSlotStatus.text = Localization.instance.Get("UI_RUNE_SLOT_CAN_EQUIPT");
            ButtonOperate.SetLabelText(Localization.instance.Get("UI_RUNE_BUTTON_EQUIPT"));
        }
        else
        {
            _runeOperate = RuneMsg.RuneOperateType.RemoveBuildingRune;
            LabelCurrentRuneSlotStatus.text = string.Empty;
            ButtonOperate.SetLabelText(Localization.instance.Get("REMOVE_RUNE"));
        }
        UnlockSoulRoot.SetActive(false);
        ButtonOperate.gameObject.SetActive(true);
        // The operation value is the callback index, so OnOperateButtonClicked receives it back as
        // idx and casts it to the enum.
        ButtonOperate.SetBtnCallback((int)_runeOperate, OnOperateButtonClicked);
        LabelViewTitle.text = string.Format("{0}({1})", Localization.instance.Get("ITEM_RUNE"), building.BuildingName);

        RefreshRuneData(building);
    }

    /// <summary>
    /// Slot state comes from RefreshHeroRuneSlot and the grid is filled with the hero as owner; the
    /// page buttons let the player move between the hero's slots.
    /// </summary>
    public void OpenByHeroRune(HeroBase hero, int slotIdx)
    {
        ActiveAnim(true);
        Debug.Log("open by hero:" + hero.HeroName + ",slot id:" + slotIdx);
        _hero = hero;
        RefreshHeroRuneSlot(slotIdx);

        ButtonPageUp.gameObject.SetActive(true);
        ButtonPageDown.gameObject.SetActive(true);
        ButtonPageUp.SetBtnCallback((int)PageButtonType.PageUp, OnPageButton);
        ButtonPageDown.SetBtnCallback((int)PageButtonType.PageDown, OnPageButton);

        RefreshRuneData(hero);
    }

    private void RefreshHeroRuneSlot(int slotIdx)
    {
        _heroSlotIdx = slotIdx;
        RuneSlot slot = _hero.runeManager.GetSlotAtIdx(_heroSlotIdx);
        ButtonCurrentRune.SetBySlot(slot, null, 0);

        _showOperateButton = true;

        //UI refresh
        UnlockSoulRoot.SetActive(false);
        // A locked slot offers unlocking, an empty slot offers equipping, and a filled slot offers
        // removal.
        if (slot.Islock())
        {
            _runeOperate = RuneMsg.RuneOperateType.UnlockHeroRuneSlot;
            RuneHeroSlotUnlock unlockInfo = CharacterDefineData.Instance.Manager.RuneHeroSlotUnlockData.GetPropertyByKeyName(slotIdx);
            // Unlocking is offered only at or above the slot's unlock level. For example, with an
            // unlock level of 10 and a hero at level 8, the button and soul cost are hidden and
            // the label shows the required level instead.
            _showOperateButton = _hero.HeroLevel >= unlockInfo.UnlockLevel;
            LabelUnlockSoul.text = unlockInfo.UnlockCoseSoul.ToString();
            // The soul cost text has just changed, so the adjuster is asked to reposition.
            SoulAdjuster.repositionNow = true;
            ButtonOperate.SetLabelText(Localization.instance.Get("TEXT_UNLOCK"));
            if (_showOperateButton)
            {
                UnlockSoulRoot.SetActive(true);
                LabelCurrentRuneSlotStatus.text = Localization.instance.Get("INFO_NEED_SOUL_TO_UNLOCK");
            }
            else
            {
                UnlockSoulRoot.SetActive(false);
                LabelCurrentRuneSlotStatus.text = string.Format(Localization.instance.Get("INFO_NEED_HERO_LV_TO_UNLOCK"), unlockInfo.UnlockLevel);
            }
        }
        else if (!slot.HasRuneInSlot())
        {
            _runeOperate = RuneMsg.RuneOperateType.EuiptHeroRune;
            LabelCurrentRuneSlotStatus.text = Localization.instance.Get("UI_RUNE_SLOT_CAN_EQUIPT");
            ButtonOperate.SetLabelText(Localization.instance.Get("ITEM_EQUIPMENT"));
        }
        else
        {
            _runeOperate = RuneMsg.RuneOperateType.RemoveHeroRune;
            LabelCurrentRuneSlotStatus.text = string.Empty;
            ButtonOperate.SetLabelText(Localization.instance.Get("TEXT_REMOVE"));
        }
        // Visibility is set once after the branches; empty and filled slots keep the true value
        // set above.
        ButtonOperate.gameObject.SetActive(_showOperateButton);
        ButtonOperate.SetBtnCallback((int)_runeOperate, OnOperateButtonClicked);

        LabelViewTitle.text = string.Format("{0}({1})", Localization.instance.Get("ITEM_RUNE"), Localization.instance.Get("HERO_NAME_" + _hero.HeroName.ToString()));
    }

    /// <summary>
    /// Slot index wraps around both ways. With 3 slots, paging up from 0 gives 2 and paging down
    /// from 2 gives 0. Only the slot display is refreshed, because the owner and its rune grid stay
    /// the same.
    /// </summary>
    private void OnPageButton(int idx)
    {
        PageButtonType buttonType = (PageButtonType)idx;
        if (buttonType == PageButtonType.PageUp)
        {
            _heroSlotIdx--;
            if (_heroSlotIdx < 0)
            {
                _heroSlotIdx = _hero.runeManager.GetMaxCount() - 1;
            }
        }
        else
        {
            _heroSlotIdx++;
            if (_heroSlotIdx == _hero.runeManager.GetMaxCount())
            {
                _heroSlotIdx = 0;
            }
        }
        RefreshHeroRuneSlot(_heroSlotIdx);
    }

    /// <summary>
    /// Dispatches on the operation stored when the slot was displayed. A hero equip is refused with
    /// red screen text if a rune of the same type is already in one of the hero's slots.
    /// </summary>
    private void OnOperateButtonClicked(int idx)
    {
        RuneMsg.RuneOperateType operateType = (RuneMsg.RuneOperateType)idx;
        Debug.Log("OnOperateButtonClicked:" + operateType);
        switch (operateType)
        {
            case RuneMsg.RuneOperateType.UnlockHeroRuneSlot:
                RuneHeroSlotUnlock unlockInfo = CharacterDefineData.Instance.Manager.RuneHeroSlotUnlockData.GetPropertyByKeyName(_heroSlotIdx);
                if (unlockInfo != null)
                {
                    MessageBoxManager.Instance.OpenMessageBoxOkCancelPrice(
                        Localization.instance.Get("INFO_CONFIRM_TO_UNLOCK_TITLE"),
                        Localization.instance.Get("INFO_CONFIRM_TO_UNLOCK"),
                        unlockInfo.UnlockCoseSoul.ToString(),
                        ResourceManager.GetCostTypeIcon(AutoGenerate.Type.CostType.Soul),
                        Localization.instance.Get("OKAY"),
                        Localization.instance.Get("CANCEL"), OnUnlockHeroSlotConfirm);
                }
                break;
            case RuneMsg.RuneOperateType.EuiptHeroRune:
                if (curSelectedRuneId != -1)
                {
                    if (_hero.runeManager.HasSameTypeRuneInSlot(curSelectedRuneId))
                    {
                        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                Localization.instance.Get("MESSAGE_CANNOT_EQUIPT_SAME_TYPE_RUNE"),
                                                                LeTextAnimatorManager.Red);
                        return;
                    }
                    Level.Instance.PlayerRole.RuneMessageManager.SendEquipRuneToHero(
                        (int)_hero.HeroName, _heroSlotIdx, curSelectedRuneId);
                }
                break;
            case RuneMsg.RuneOperateType.RemoveHeroRune:
                int removeRuneId = _hero.runeManager.GetSlotAtIdx(_heroSlotIdx).RuneId;
                // The removed rune goes back to the bag, so removal stops here if the bag has no
                // room; CheckBagEnoughForRune then offers to open the bag.
                if (!CheckBagEnoughForRune(removeRuneId))
                {
                    return;
                }
                RuneProperty runeInfo = RuneInfo.FindRunePropertyById(removeRuneId);
                // The removal price depends on the rune's level through the make-rule table; if no
                // rule exists for that level, no dialog opens.
                RuneMakeRule rule = CharacterDefineData.Instance.Manager.RuneMakeRuleData.GetPropertyByKeyName(runeInfo.Level);
                if (rule != null)
                {
                    MessageBoxManager.Instance.OpenMessageBoxOkCancelPrice(
                        Localization.instance.Get("REMOVE_RUNE"),
                        Localization.instance.Get("INFO_CONFIRM_TO_REMOVE"),
                        rule.RemoveCoseSoul.ToString(),
                        ResourceManager.GetCostTypeIcon(AutoGenerate.Type.CostType.Soul),
                        Localization.instance.Get("OKAY"),
                        Localization.instance.Get("CANCEL"), OnRemoveConfirm);
                }
                break;
            case RuneMsg.RuneOperateType.EuiptBuildingRune:
                if (curSelectedRuneId != -1)
                {
                    Level.Instance.PlayerRole.RuneMessageManager.SendEquipRuneToBuilding(
                        _building.id, curSelectedRuneId);
                }
                break;
            case RuneMsg.RuneOperateType.RemoveBuildingRune:
                int removeBuildingRuneId = _building.runeManager.GetSlotAtIdx(0).RuneId;
                if (!CheckBagEnoughForRune(removeBuildingRuneId))
                {
                    return;
                }
                runeInfo = RuneInfo.FindRunePropertyById(removeBuildingRuneId);
                rule = CharacterDefineData.Instance.Manager.RuneMakeRuleData.GetPropertyByKeyName(runeInfo.Level);
                if (rule != null)
                {
                    MessageBoxManager.Instance.OpenMessageBoxOkCancelPrice(
                        Localization.instance.Get("REMOVE_RUNE"),
                        Localization.instance.Get("INFO_CONFIRM_TO_REMOVE"),
                        rule.RemoveCoseSoul.ToString(),
                        ResourceManager.GetCostTypeIcon(AutoGenerate.Type.CostType.Soul),
                        Localization.instance.Get("OKAY"),
                        Localization.instance.Get("CANCEL"), OnRemoveConfirm);
                }
                break;
            default:
                // Any operation value without a branch throws.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Confirming starts a soul cost check, and OnUnlockResourceEnough sends the request. Both
    /// steps read _heroSlotIdx when they run, so they act on whichever slot is current at that
    /// time.
    /// </summary>
    private void OnUnlockHeroSlotConfirm(int idx)
    {
        RuneHeroSlotUnlock unlockInfo = CharacterDefineData.Instance.Manager.RuneHeroSlotUnlockData.GetPropertyByKeyName(_heroSlotIdx);
        Level.Instance.PlayerRole.ResourceManager.SoulCost(unlockInfo.UnlockCoseSoul, OnUnlockResourceEnough);
    }

    private void OnUnlockResourceEnough()
    {
        RuneHeroSlotUnlock unlockInfo = CharacterDefineData.Instance.Manager.RuneHeroSlotUnlockData.GetPropertyByKeyName(_heroSlotIdx);
        Level.Instance.PlayerRole.RuneMessageManager.SendUnlockHeroRuneSlot((int)_hero.HeroName, _heroSlotIdx, unlockInfo.UnlockCoseSoul);
    }

    /// <summary>
    /// Returns false and offers to open the item bag when one more of the rune's item cannot fit.
    /// </summary>
    private bool CheckBagEnoughForRune(int runeId)
    {
        AutoGenerate.Data.ItemProperty runeItemInfo = RuneInfo.GetItemProperty(runeId);
        if (!Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInOneItem(runeItemInfo.Id))
        {
            MessageBoxManager.Instance.OpenMessageBoxOkCancel(
                Localization.instance.Get("INFO_BACKPACK_FULL"),
                Localization.instance.Get("INFO_CONFIRM_TO_PACK"),
                Localization.instance.Get("OKAY"),
                Localization.instance.Get("CANCEL"), OnOpenItemBag);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes this view first, then opens the item bag with every item shown.
    /// </summary>
    private void OnOpenItemBag(int idx)
    {
        CloseView(0);
        ViewItemBag viewBag = UIManager.Instance.GetViewByType(typeof(ViewItemBag)) as ViewItemBag;
        viewBag.OpenView(ViewItemBag.ItemFilterType.All, true);
    }

    /// <summary>
    /// Rune id and price are worked out again from the current operation and slot instead of being
    /// carried over from the dialog.
    /// </summary>
    private void OnRemoveConfirm(int idx)
    {
        int oldRuneId = GetRuneIdByOperation();
        RuneProperty oldRuneProperty = RuneInfo.FindRunePropertyById(oldRuneId);
        RuneMakeRule rule = CharacterDefineData.Instance.Manager.RuneMakeRuleData.GetPropertyByKeyName(oldRuneProperty.Level);
        Level.Instance.PlayerRole.ResourceManager.SoulCost(rule.RemoveCoseSoul, OnRemoveEnough);
    }

    private void OnRemoveEnough()
    {
        int oldRuneId = GetRuneIdByOperation();
        RuneProperty oldRuneProperty = RuneInfo.FindRunePropertyById(oldRuneId);
        RuneMakeRule rule = CharacterDefineData.Instance.Manager.RuneMakeRuleData.GetPropertyByKeyName(oldRuneProperty.Level);
        // The request includes both the mana and the soul removal cost from the level's rule.
        if (IsHeroOperation())
        {
            Level.Instance.PlayerRole.RuneMessageManager.SendRemoveRuneToHero((int)_hero.HeroName, _heroSlotIdx, oldRuneId, rule.RemoveCoseMana, rule.RemoveCoseSoul);
        }
        else
        {
            Level.Instance.PlayerRole.RuneMessageManager.SendRemoveRuneToBuilding(_building.id, oldRuneId, rule.RemoveCoseMana, rule.RemoveCoseSoul);
        }
    }

    /// <summary>
    /// The three hero operations count as hero work; every other value falls back to the building
    /// fields.
    /// </summary>
    private bool IsHeroOperation()
    {
        return _runeOperate == RuneMsg.RuneOperateType.UnlockHeroRuneSlot
               || _runeOperate == RuneMsg.RuneOperateType.EuiptHeroRune
               || _runeOperate == RuneMsg.RuneOperateType.RemoveHeroRune;
    }

    private RuneManager GetRuneManagerByOperation()
    {
        return IsHeroOperation() ? _hero.runeManager : _building.runeManager;
    }

    private int GetRuneIdByOperation()
    {
        RuneManager manager = GetRuneManagerByOperation();
        // A building always uses slot 0; a hero uses the slot currently paged to.
        return IsHeroOperation() ? manager.GetSlotAtIdx(_heroSlotIdx).RuneId : manager.GetSlotAtIdx(0).RuneId;
    }

    #region Notification
    /// <summary>
    /// The listener exists only while the view is enabled, so rune results that arrive while it is
    /// disabled are not handled here.
    /// </summary>
    private void OnEnable()
    {
        MsgCenter.GUICenter.AddListener(OnGUIMessage, MsgInternalDefine.Rune);
    }

    private void OnDisable()
    {
        MsgCenter.GUICenter.RemoveListener(OnGUIMessage, MsgInternalDefine.Rune);
    }

    void OnGUIMessage(MsgBase note)
    {
        RuneMsg msg = note as RuneMsg;
        if (msg != null)
        {
            Debug.Log("msg:" + msg);
            switch (msg.RuneMessageType)
            {
                // Only operation results are handled; other rune message types are ignored.
                case MsgRuneDefine.RuneOperateResult:
                    RuneMsg.RuneOperateType operation = msg.Operation;
                    int paramInt = msg.ParamInt;
                    switch (operation)
                    {
                        case RuneMsg.RuneOperateType.UnlockHeroRuneSlot:
                            // Reopening works out the slot state again and rebuilds the grid, so
                            // the newly unlocked slot now offers equipping.
                            OpenByHeroRune(_hero, _heroSlotIdx);
                            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                                                                    Localization.instance.Get("MESSAGE_HERO_RUNESLOT_UNLOCKED"),
                                                                    LeTextAnimatorManager.Red);
                            break;
                        case RuneMsg.RuneOperateType.EuiptHeroRune:
                        case RuneMsg.RuneOperateType.RemoveHeroRune:
                            OpenByHeroRune(_hero, _heroSlotIdx);
                            break;
                        case RuneMsg.RuneOperateType.EuiptBuildingRune:
                        case RuneMsg.RuneOperateType.RemoveBuildingRune:
                            OpenByBuilding(_building);
                            // Tells other GUI listeners that this building's rune changed, after
                            // the view has been rebuilt.
                            MsgCenter.GUICenter.SendMsg(new MsgBuilding(MsgBuildingDefine.BuildingRuneChanged, _building));
                            break;
                        default:
                            // An unexpected operation in a result message throws.
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
            }
        }
    }
    #endregion
}
