/*
 * Runs the inventory screen: the player's owned items are laid out as pages of 12 cells, filtered
 * by All, Rune or Other, and the selected cell's details are shown in an info pad. RefreshView
 * resets paging and selection and then calls RefreshAllItems, which uses GenerateAllSlotInfos to
 * turn ItemBagManager.OwnedItems into stacked cell data and pads it with empty cells up to
 * CurrentSlot. The use and sell buttons record CurrItemId, CurrItemCount and CurrentOperation
 * before they act. When an onUpdateItems UI message arrives, OnMessage compares the new owned
 * count with that record to play feedback, then rebuilds the grid. Static helpers work out, as a
 * flag set, why an item cannot be used, and build item description lines, so other views can call
 * them without an instance.
 */
using System;

using System.Collections.Generic;

using UnityEngine;


using Message;

using AutoGenerate.Data;

using AutoGenerate.Type;



/// <summary>

/// 物品背包界面

/// </summary>

[AddComponentMenu("UI/Views/ViewItemBag")]

class ViewItemBag : ViewBase

{

    /// <summary>
    /// Sprite names written into ItemBagCellData.Background: the cell at curSel gets
    /// CellBackgroundSelected and every other cell gets CellBackgroundNormal.
    /// </summary>
    protected const string CellBackgroundSelected = "ItemClassSel";

    protected const string CellBackgroundNormal = "ItemClassDisable";

    /// <summary>
    /// Its children are page objects, each holding 12 cell children in the same order as
    /// PanelDatas. GetItemCellButtonByPos relies on that order.
    /// </summary>
    public PanelItemBagGrid panelItemBagGrid;

    /// <summary>
    /// The page buttons move this panel's localPosition and clipRange one page at a time, and
    /// RefreshView resets both.
    /// </summary>
    public UIPanel clipPanel;

    /// <summary>
    /// Shows "currPage/totalPage".
    /// </summary>
    public UILabel PageNum;

	public ItemButton btnPageUp, btnPageDown, btnExpand;

	/// <summary>
	/// Instantiated once in Init to create ItemBagInfo.
	/// </summary>
	public GameObject ItemInfoPrefab;



    /// <summary>
    /// Holds one ItemBagGridData per page, each with up to 12 cells. Grid position p is found at
    /// PanelDatas[p / 12].datas[p % 12]. RefreshAllItems rebuilds it from scratch, and
    /// AddNewEmptySlot appends to it.
    /// </summary>
    protected List<ItemDataBase> PanelDatas = new List<ItemDataBase>();

    protected ItemInfoPad ItemBagInfo;

    /// <summary>
    /// currPage is 1-based. totalPage is CurrentSlot divided by 12, rounded up.
    /// </summary>
    protected int currPage;

    protected int totalPage;



    public UIPopupList filter;

    /// <summary>
    /// Shared across instances. Only the keys are read here: an item id present in this dictionary
    /// shows the "new" indicator on its first stack. Selecting the cell removes the id, and
    /// CloseView clears all of them.
    /// </summary>
    public static Dictionary<int, bool> NewItemData = new Dictionary<int, bool>();

    /// <summary>
    /// The list order must match ItemFilterType, because filter values and popup texts are
    /// converted into each other by index.
    /// </summary>
    public static List<string> AllFilterText = null;                    //在Init方法中初始化，存有"ALL", "RUNE", "OTHER"



    public ItemBagManager.InBagItemOperation CurrentOperation;           //目前对物品的操作

    /// <summary>
    /// CurrItemId and CurrItemCount hold the item and its owned count from when a use or sell was
    /// started. OnMessage treats a later drop in that count as the operation having gone through. A
    /// value of 0 means nothing is pending.
    /// </summary>
    public int CurrItemId;

    public int CurrItemCount;



    /// <summary>
    /// Its integer value indexes AllFilterText.
    /// </summary>
    protected ItemFilterType currFilter;

    /// <summary>
    /// Fetched lazily in RefreshView. While it is null, IsRecentering reports false.
    /// </summary>
    protected UICenterOnChild centerCtrl;



    /// <summary>
    /// Every reason value in declaration order, None included. GetReasonString walks this array, so
    /// the order of joined reason texts follows the enum.
    /// </summary>
    private static readonly ItemCanNotUseReason[] ItemCannotUseReasons = Enum.GetValues(typeof(ItemCanNotUseReason)) as ItemCanNotUseReason[];

    private static readonly string SpliteChar = ",";



    /// <summary>
    /// Grid position of the highlighted cell. It starts at 0, the first cell.
    /// </summary>
    protected int curSel = 0;



    /// <summary>
    /// Each reason is a separate bit, so GetItemCanNotUseReason can OR several together; None means
    /// the item is usable. Each member's name also serves as its localization key in
    /// GetReasonString, so renaming a member changes the text that gets looked up.
    /// </summary>
    [Flags]

    public enum ItemCanNotUseReason

    {

        None = 0,

        HeroHpFull = 1,

        HeroNotActive = 1 << 1,

        HeroLevel = 1 << 2,

        MainBuildingLevel = 1 << 3,

        BuildingLimited = 1 << 4,

        CampFull = 1 << 5,

        GoldFull = 1 << 6,

        ManaFull = 1 << 7,

        HeroLevelFull = 1 << 8,

        HeroSkillFull = 1 << 9,

        GameSceneModeError = 1 << 10,

        PlayerTitleReduplicate = 1 << 11,

        CRAFT_RUNE_LEVEL_MAX = 1 << 12,

        RuneLessThanMin = 1 << 13,

		ArenaHaventConstructed = 1<<14,						//竞技场还没有建建筑没办法开始挑战
		ChallengeChanceFull = 1<<15							//挑战已满

    }



    /// <summary>
    /// Values 0, 1 and 2 are used directly as indices into AllFilterText and so into the popup
    /// entries.
    /// </summary>
    public enum ItemFilterType

    { 

        All,

        Rune,

        Other,

    }



	/// <summary>
	/// Runs the one-time setup: it creates the info pad and fills the filter popup.
	/// </summary>
	protected override void Init ()

	{

		base.Init ();



		// The pad is created only once and reused. It is parented beside the page label at a fixed
		// local offset.
		if (ItemBagInfo == null)

		{

			GameObject child = GameObject.Instantiate(ItemInfoPrefab) as GameObject;

            child.transform.parent = PageNum.transform.parent;

            child.transform.localPosition = new Vector3(-300, 22, -1f);

            child.transform.localScale = Vector3.one;

			ItemBagInfo = child.GetComponent<ItemInfoPad>();

		}



        // Built from localized texts on the first Init and then shared by every instance.
        if (AllFilterText == null)

        {

            AllFilterText = new List<string>() { Localization.instance.Get("ITEM_FILTER_ALL"),

                Localization.instance.Get("ITEM_FILTER_RUNE"), Localization.instance.Get("ITEM_FILTER_OTHER")};

        }



        // Filling only an empty popup keeps repeated Init calls from adding duplicate entries or
        // rewiring the selection callback.
        if (filter.items.Count == 0)

        {

            filter.items.Clear();

            foreach (var item in AllFilterText)

            {

                filter.items.Add(item);

            }

            filter.onSelectionChange = OnItemFilterChanged;

        }

	}



	/// <summary>
	/// Button callbacks are rebound on every enable. OnClose sets the close button's callback to
	/// null, so this step is what makes it work again the next time the view opens.
	/// </summary>
	void OnEnable()

	{

        btnPageDown.SetBtnCallback(0, new ItemButton.OnButtonIdxPressedDelegate(OnPageDownClicked));

        btnPageUp.SetBtnCallback(0, new ItemButton.OnButtonIdxPressedDelegate(OnPageUpClicked));

        btnExpand.SetBtnCallback(0, new ItemButton.OnButtonIdxPressedDelegate(OnBtnExpandClicked));

        btnClose.SetBtnCallback(0, new ItemButton.OnButtonIdxPressedDelegate(OnClose));

	}



    /// <summary>
    /// Maps the chosen popup text back to a filter by its position in AllFilterText. Text that
    /// matches nothing leaves currFilter unchanged, but the view is still refreshed while active.
    /// </summary>
    private void OnItemFilterChanged(string item)

    {

        int index = AllFilterText.FindIndex(tmp => tmp == item);

        if (index >= 0)

        {

            currFilter = (ItemFilterType)index;

        }



        if (gameObject.activeSelf)

        {

            RefreshView();

        }

    }



    public override float ZPos

    {

        get { return -50; }

    }
    #region  Expand按钮

    /// <summary>
    /// When the bag can still grow, a cost dialog shows the current crystal price and routes
    /// confirmation to OnExpandConfirmed. Otherwise a red screen message is thrown.
    /// </summary>
    private void OnBtnExpandClicked(int idx)
    {
        var itemMgr = Level.Instance.PlayerRole.ItemBagManager;

        if (itemMgr.IsBagCouldExpand())
        {
            MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("EXPAND_YOUR_INVENTORY"),
                Localization.instance.Get("ARE_YOU_SURE_EXPAND"),
                itemMgr.GetExpandCostCrystal().ToString(), "Crystal", OnExpandConfirmed);
        }
        else 
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_INVENTORY_MAX_LEVEL"), LeTextAnimatorManager.Red); 
        }
    } 

    #endregion



    /// <summary>
    /// Reads the expansion cost again at confirm time. If crystals are short, the red message is
    /// always shown, and in Building mode a shop prompt also offers the shortfall. For example, a
    /// cost of 50 with 20 owned puts "30" in place of "&amp;n&amp;". Otherwise the crystals are
    /// spent and OnBoughtExpand runs as the callback.
    /// </summary>
    private void OnExpandConfirmed(int idx)

    {

        var ItemManager = Level.Instance.PlayerRole.ItemBagManager;

        var costCrystal = ItemManager.GetExpandCostCrystal();

        if ( Level.Instance.PlayerRole.Crystal < costCrystal)
        {

            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building)
            {

                MessageBoxManager.Instance.OpenMessageBoxEnterShop(Localization.instance.Get("NOT_ENOUGH_CRYSTAL"), 

                    UtilityEx.TranTextBySymbol(Localization.instance.Get("GET_MORE_CRYSTAL"), "&n&", 

                    (costCrystal  - Level.Instance.PlayerRole.Crystal).ToString()), Localization.instance.Get("ENTER_SHOP"),

                    Level.Instance.PlayerRole.ResourceManager.OnEnterResourceBought, 3);

            }
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("NOT_ENOUGH_CRYSTAL"), LeTextAnimatorManager.Red); 
        }
        else
        {

            Level.Instance.PlayerRole.ResourceManager.CrystalCost(ItemManager.GetExpandCostCrystal(), OnBoughtExpand); 
        }

    }



    /// <summary>
    /// Only sends the request. The grid grows when the onUpdateItemBagSlotCount message arrives and
    /// OnMessage handles it.
    /// </summary>
    private void OnBoughtExpand()

    {

        Level.Instance.PlayerRole.ItemBagManager.RequestExpandBag();

    }


    #region 消息处理

    /// <summary>
    /// Subscribes OnMessage to the UI message channel. UnRegisterLister removes the same handler.
    /// </summary>
    protected override void RegisterLister()

    {

        base.RegisterLister();

        MsgCenter.GUICenter.AddListener(OnMessage, MsgInternalDefine.UI);

    }



    protected override void UnRegisterLister()

    {

        base.UnRegisterLister();

        MsgCenter.GUICenter.RemoveListener(OnMessage, MsgInternalDefine.UI);

    }
    #endregion




    /// <summary>
    /// Handles two UI messages: item updates, which give use/sell feedback and trigger a rebuild,
    /// and slot-count updates, which extend the grid.
    /// </summary>
    private void OnMessage(MsgBase note)

    {

        var msg = note as MsgUI;

        // Unity's overloaded equality makes this true for a destroyed component, so a message
        // arriving after destruction is dropped.
        if (this == null || msg == null)

            return;



        if (msg.msgType == MsgUIDefine.onUpdateItems)

        {

            // An inactive view ignores updates. RefreshView rebuilds everything when the view is
            // shown again.
            if (this.gameObject == null || !this.gameObject.activeSelf || Level.Instance == null)

                return;

            // Feedback plays only when the count fell below the recorded one. For example,
            // recorded 5 and now 4 gives feedback and stores 4, so the next decrease also gives
            // feedback. An equal or higher count gives none.
            if (CurrItemId > 0 && CurrItemCount > 0)

            {

                int tempCount = Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(CurrItemId);

                if (tempCount < CurrItemCount)

                { 

                    CurrItemCount = tempCount;

                    // On a use, rune items get no sound or text here. Other items play the use
                    // sound, and only AddResource and RefillChallenge items also show the success
                    // text. Any non-Use operation is treated as a sale.
                    if (CurrentOperation == ItemBagManager.InBagItemOperation.Use) 

                    {

                        var property = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(CurrItemId);

                        if (property.RelevanceType != ItemRelevaceType.Rune)

                        {

                            AudioManager.Instance.PlayClip("sfx_item_use", AudioManager.AudioType.sfx);

                            if (property.RelevanceType == ItemRelevaceType.AddResource || property.RelevanceType == ItemRelevaceType.RefillChallenge)
                            {

                                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("ITEM_USE_SUCCESS"), Color.white);

                            }

                        }

                    }

                    else

                    {  

                        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("ITEM_SOLD_SUCCESS"), Color.white);

                        AudioManager.Instance.PlayClip("sfx_item_sold", AudioManager.AudioType.sfx);

                    }

                }

            }

            // The grid is rebuilt on every item update, whether or not an operation was pending.
            RefreshAllItems();

        }

        else if (msg.msgType == MsgUIDefine.onUpdateItemBagSlotCount)

        {

            if (this.gameObject == null || !this.gameObject.activeSelf || Level.Instance == null)

                return;

            // The page total is recomputed first, then cells are added for the new slots.
            RefreshPageNum();

            AddNewEmptySlot();

        }



    }



    /// <summary>
    /// Appends empty cells for slots added since the last build, without rebuilding the item cells.
    /// The existing cell count is taken as 12 per earlier page plus the last page's cells. For
    /// example, 2 full pages give 24, and with CurrentSlot 36 the loop adds positions 24 to 35,
    /// starting a new page at 24. PanelDatas must not be empty.
    /// </summary>
    private void AddNewEmptySlot()

    {

        int count = PanelDatas.Count;

        var slot = PanelDatas[count - 1] as ItemBagGridData;

        int cellCount = slot.datas.Count + (count - 1) * 12;

        if (cellCount < Level.Instance.PlayerRole.ItemBagManager.CurrentSlot)

        {

            for (int i = cellCount; i < Level.Instance.PlayerRole.ItemBagManager.CurrentSlot; i++)

            {

                // A position that is a multiple of 12 starts a new page, matching the layout in
                // RefreshAllItems.
                if (i % 12 == 0)

                {

                    slot = new ItemBagGridData();

                    PanelDatas.Add(slot);

                }



                ItemBagCellData cellData = new ItemBagCellData()

                {

                    Background = (i == curSel) ? CellBackgroundSelected : CellBackgroundNormal,

                    GridPos = i,

                    ItemId = 0,

                    Icon = string.Empty,

                    Count = string.Empty,

                    onClickedFunc = OnItemCellClicked

                };

                slot.datas.Add(cellData);

            }

        }

        // Redraws the whole grid from PanelDatas, old pages included.
        panelItemBagGrid.RefreshItemsByData(PanelDatas);

    }





    /// <summary>
    /// On the first page, or while the spring animation is still moving, it only re-snaps the grid.
    /// </summary>
    private void OnPageUpClicked(int idx)

    {

        if (currPage <= 1 || IsRecentering)

        {

            centerCtrl.Recenter();

            return;

        }



        currPage--;



        var pos = clipPanel.transform.localPosition;

        // Moving back to page 2 gives x = (2 - 1) * -540 - 30 = -570 and a clip centre of 725.
        // Each page is 540 wide, and the clip window is 540 by 470.
        clipPanel.transform.localPosition = new Vector3((currPage - 1) * -1 * 540 - 30, pos.y, pos.z);

        clipPanel.clipRange = new Vector4((currPage - 1) * 540 + 185, 0, 540, 470);

        // Snapping lets OnItemGridRecenterFinished set currPage again from the page that actually
        // ends up centred.
        centerCtrl.Recenter();

    }



    private void OnPageDownClicked(int idx)

    {

        // On the last page, or while the spring is moving, it only re-snaps.
        if (currPage >= totalPage || IsRecentering)

        {

            centerCtrl.Recenter();

            return;

        }



        currPage++;



        var pos = clipPanel.transform.localPosition;

        // Going from page 1 to page 2 gives x = (2 - 2) * -540 - 200 = -200 and a clip centre of 2
        // * 540 - 540 - 185 = 355.
        clipPanel.transform.localPosition = new Vector3((currPage - 2) * -1 * 540 - 200, pos.y, pos.z);

        clipPanel.clipRange = new Vector4((currPage - 1) * 540 - 185, 0, 540, 470);

        centerCtrl.Recenter();

    }



    /// <summary>
    /// Selects the popup entry for the requested filter, using the enum value as the index, and
    /// plays the opening animation only if the view is not already active.
    /// </summary>
    public void OpenView(ItemFilterType type = ItemFilterType.All, bool switchView = true)

    {

        filter.selection = AllFilterText[(int)type];

        if (!this.gameObject.activeSelf)

        {

            this.ActiveAnim(switchView);

        }

    }



    /// <summary>
    /// Returns to the first page and first cell. It puts the clip panel back at its starting
    /// position and clip window and, on the first call, sets up the centring component.
    /// RefreshPageNum runs after currPage is reset, so the label starts at "1/total". The item
    /// rebuild comes last.
    /// </summary>
    public override void RefreshView()

    {

        base.RefreshView();



        PanelDatas.Clear();

        currPage = 1;

        curSel = 0;

        clipPanel.transform.localPosition = new Vector3(155, 0, -1);

        clipPanel.clipRange = new Vector4(0, 0, 540, 470);

        if (centerCtrl == null)

        {

            // The centring component is looked up once. It gets a spring strength of 35, and its
            // finish callback keeps currPage in step with drag-scrolling.
            centerCtrl = panelItemBagGrid.GetComponentInChildren<UICenterOnChild>();

            centerCtrl.enabled = true;

            centerCtrl.springStrength = 35;

            centerCtrl.onFinished = OnItemGridRecenterFinished;

        }

        centerCtrl.Recenter();

        RefreshPageNum();

        RefreshAllItems();

    }



    /// <summary>

    /// 刷新界面显示

    /// </summary>

    private void RefreshAllItems()

    {

        // Rebuilds every page from the filtered item list.
        List<ItemDataBase> tempDatas = new List<ItemDataBase>();



        // Puts the popup text back in line with currFilter.
        filter.selection = AllFilterText[(int)currFilter];

        GenerateAllSlotInfos(tempDatas);

        // Clamps the selection when the filtered list became shorter. For example, with curSel 7
        // and only 5 item cells, curSel becomes 4 and that last cell is highlighted. An empty
        // list, or a selection of 0, is left unchanged.
        if (curSel != 0 && tempDatas.Count > 0 && tempDatas.Count - 1 < curSel)

        {

            curSel = tempDatas.Count - 1;

            var tempData = tempDatas[tempDatas.Count - 1] as ItemBagCellData;

            tempData.Background = CellBackgroundSelected;

        }



        ItemBagGridData slot = null;

        PanelDatas.Clear();



        int count = Level.Instance.PlayerRole.ItemBagManager.CurrentSlot;

        // Builds exactly CurrentSlot cells in pages of 12. Item cells fill the first positions,
        // keeping the sequential GridPos values given by GenerateAllSlotInfos, and empty cells
        // follow. Item cells beyond CurrentSlot are not placed.
        for (int i = 0; i < count; i++)

        {

            if (i % 12 == 0)

            {

                slot = new ItemBagGridData();

                PanelDatas.Add(slot);

            }



            if (i < tempDatas.Count)

            {

                slot.datas.Add(tempDatas[i]);

            }

            else 

            {

                ItemBagCellData cellData = new ItemBagCellData()

                {

                    Background = CellBackgroundNormal,

                    GridPos = i,

                    ItemId = 0,

                    Icon = string.Empty,

                    Count = string.Empty,

                    onClickedFunc = OnItemCellClicked

                };

                slot.datas.Add(cellData);

            }

        }



        panelItemBagGrid.RefreshItemsByData(PanelDatas);

        // The info pad shows the cell at curSel, so curSel must be below CurrentSlot.
        ItemBagInfo.FillData(GetItemPadDataFromPos(curSel));

    }



    /// <summary>
    /// For example, 30 slots give ceil(30 / 12) = 3 pages.
    /// </summary>
    private void RefreshPageNum()

    {

        int count = Level.Instance.PlayerRole.ItemBagManager.CurrentSlot;



        totalPage = Mathf.CeilToInt((count) / 12f);

        PageNum.text = currPage + "/" + totalPage;

    }



    /// <summary>
    /// True while the clip panel's SpringPanel is enabled, meaning a snap animation is still
    /// running. The page buttons refuse to change page during that time.
    /// </summary>
    private bool IsRecentering

    {

        get 

        {

            if (centerCtrl != null)

            {

                var springPanel = clipPanel.GetComponent<SpringPanel>();

                if (springPanel != null && springPanel.enabled)

                {

                    return true;

                }

            }

            return false;

        }

    }



    /// <summary>
    /// Sets currPage from the centred page object's child index plus one. If that object is not
    /// found, the previous page is kept. The drag spring is then disabled.
    /// </summary>
    private void OnItemGridRecenterFinished()

    {

        var curGo = centerCtrl.centeredObject;

        int index = panelItemBagGrid.GetChildIndex(curGo);

        if (index >= 0)

        {

            currPage = index + 1;

        }

        PageNum.text = currPage + "/" + totalPage;



        var panel = clipPanel.GetComponent<UIDraggablePanel>();

        if (panel != null)

        {

            panel.DisableSpring();

        }

    }



    /// <summary>
    /// Clicking the current cell does nothing. Otherwise the old cell's data loses its highlight
    /// and its button is redrawn, then the new cell is highlighted, its "new" mark is cleared, and
    /// the info pad is filled for it.
    /// </summary>
    private void OnItemCellClicked(int gridPos)

    {

        if (gridPos == curSel) return;



        ItemBagCellData curCellData = GetItemCellDataByPos(curSel);

        curCellData.Background = CellBackgroundNormal;

        ItemBagCell cell = GetItemCellButtonByPos(curSel);

        cell.RefreshByData();



        curSel = gridPos;

        curCellData = GetItemCellDataByPos(curSel);

        curCellData.Background = CellBackgroundSelected;

        if (curCellData.ShowNewIndicator)

        {

            // Removing the id stops the mark from coming back when the grid is next rebuilt.
            NewItemData.Remove(curCellData.ItemId);

            curCellData.ShowNewIndicator = false;

        }



        cell = GetItemCellButtonByPos(curSel);

        cell.RefreshByData();



        ItemBagInfo.FillData(GetItemPadDataFromPos(gridPos));

    }



    /// <summary>
    /// Chooses the sprite atlas for an item type. Any type not listed throws, so a new item type
    /// must be added here or building the grid will fail.
    /// </summary>
    public static ConfigManager.ItemAtlasType GetAltasTypeByRelevanceType(ItemRelevaceType type)

    {

        switch(type)

        {

            case ItemRelevaceType.HP_Potion:

            case ItemRelevaceType.SkillScroll:

            case ItemRelevaceType.XP_Scroll:

            case ItemRelevaceType.Add_Title:
            case ItemRelevaceType.AddResource:
            case ItemRelevaceType.RefillChallenge:

                return ConfigManager.ItemAtlasType.Item;



            case ItemRelevaceType.Build_Building:

                return ConfigManager.ItemAtlasType.View;



            case ItemRelevaceType.Rune:

                return ConfigManager.ItemAtlasType.Rune;



            default:

                throw new ArgumentOutOfRangeException("type");

        }

    }



    /// <summary>
    /// Fills datas with one cell per stack of each owned item that passes currFilter. GridPos
    /// values run from 0 across all items in the filtered view.
    /// </summary>
    private void GenerateAllSlotInfos(List<ItemDataBase> datas)

    {

        ItemBagManager itemMgr = Level.Instance.PlayerRole.ItemBagManager;

        datas.Clear();



        int count = 0;

        foreach (var it in itemMgr.OwnedItems)

        {

            var property = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(it.ItemId);

            if (currFilter == ItemFilterType.Rune && property.RelevanceType != ItemRelevaceType.Rune) continue;

            if (currFilter == ItemFilterType.Other && property.RelevanceType == ItemRelevaceType.Rune) continue;



            // Each item is split into ceil(Count / OverlayLimit) stacks.
            for (int i = 0; i < Mathf.CeilToInt((float)it.Count / (float)property.OverlayLimit); i++)

            {

                var cellData = new ItemBagCellData();

                cellData.GridPos = count++;

                cellData.ItemId = property.Id;

                // Every stack shows the full limit except a partial last one. For example, Count
                // 25 with a limit of 10 gives X10, X10 and X5, because 3 * 10 > 25 gives 25 % 10.
                // Count 20 gives X10 and X10, because 20 > 20 is false.
                cellData.Count = "X" + ((i + 1) * property.OverlayLimit > it.Count ? it.Count % property.OverlayLimit : property.OverlayLimit).ToString();

                cellData.ShowNewIndicator = i == 0 && NewItemData.ContainsKey(property.Id); //只显示每种物品第一叠的new图标

                cellData.ItemAtlasType = GetAltasTypeByRelevanceType(property.RelevanceType);

                cellData.onClickedFunc = OnItemCellClicked;

                // The highlight is decided from curSel at generation time. RefreshAllItems may
                // move it afterwards.
                cellData.Background = (cellData.GridPos == curSel) ? CellBackgroundSelected : CellBackgroundNormal;



                // Rune cells take their icon and level from the rune data instead of the item
                // property.
                if (property.RelevanceType == ItemRelevaceType.Rune)

                {

                    RuneInfo rune = RuneManager.GetRuneInfo(RuneInfo.GetRunePropertyByItemId(property.Id).Id);

                    cellData.Icon = rune.SpriteName;

                    cellData.RuneLevel = rune.runeProperty.Level;

                }

                else

                {

                    cellData.Icon = property.Icon;

                }

                datas.Add(cellData);

            }

        }

    }



    /// <summary>
    /// For example, position 27 is page 27 / 12 = 2, cell 27 % 12 = 3.
    /// </summary>
    private ItemBagCellData GetItemCellDataByPos(int GridPos)

    {

        var slot = PanelDatas[GridPos / 12] as ItemBagGridData;

        return slot.datas[GridPos % 12] as ItemBagCellData;

    }



    /// <summary>
    /// Same page and cell arithmetic, applied to the grid's child objects. It expects them to be in
    /// PanelDatas order.
    /// </summary>
    private ItemBagCell GetItemCellButtonByPos(int gridPos)

    {

        var gridSlot = panelItemBagGrid.GetChild(gridPos / 12);

        var cell = gridSlot.GetChild(gridPos % 12);

        return cell;

    }



    /// <summary>
    /// Builds the info pad content for one cell. An empty cell, with ItemId 0, gives pad data whose
    /// id is 0 and nothing else. Rune items use the rune's display texts and the craft label, while
    /// other items use localized property texts and effect lines. Both kinds wire the use and sell
    /// callbacks and work out UseAble.
    /// </summary>
    protected ItemInfoPadData GetItemPadDataFromPos(int GridPos)

    {

        ItemInfoPadData padData = new ItemInfoPadData();



        var cellData = GetItemCellDataByPos(GridPos);

        var itemId = cellData.ItemId;



        if (itemId > 0)

        {

            var itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);

            if (itemProperty.RelevanceType == ItemRelevaceType.Rune)

            {

                var rune = RuneManager.GetRuneInfo(RuneInfo.GetRunePropertyByItemId(itemProperty.Id).Id);

                padData.RuneLevel = rune.runeProperty.Level;

                padData.Icon = rune.SpriteName;

                padData.ItemAtlasType = ConfigManager.ItemAtlasType.Rune;

                padData.Name = rune.DisplayName;

                padData.Description = rune.Description;

                padData.id = itemProperty.Id;

                padData.RuneTarget = rune.UseTargetDescription;

                padData.UseBtnText = Localization.instance.Get("TEXT_RUNE_CRAFT");

				padData.onBtnUseClicked = OnBtnUseClicked;

				padData.onBtnSellClicked = OnBtnSellClicked;

                padData.UseAble = GetItemUseAble(itemProperty);

            }

            else

            {

                padData.Icon = itemProperty.Icon;

                padData.Name = Localization.instance.Get(itemProperty.ItemName);

                padData.Description = Localization.instance.Get(itemProperty.Description);

                padData.ItemPropertys = GetItemProrpertysData(itemProperty);

                padData.ItemAtlasType = GetAltasTypeByRelevanceType(itemProperty.RelevanceType);

                padData.id = itemProperty.Id;

                padData.UseBtnText = Localization.instance.Get("ITEM_USE");

				padData.onBtnSellClicked = OnBtnSellClicked;

				padData.onBtnUseClicked = OnBtnUseClicked;

                padData.UseAble = GetItemUseAble(itemProperty);

            }



        }

        else

        {

            padData.id = 0;

        }



        return padData;

    }



    /// <summary>
    /// The int argument is treated as an item id. A blocked item shows its joined reasons in red.
    /// Otherwise the pending use is recorded, and each item type goes its own way: hero items open
    /// the hero use view, a building item closes the bag and starts building, a rune opens the
    /// upgrade view, and resource items open a quantity dialog. Anything else is used once
    /// immediately.
    /// </summary>
    private void OnBtnUseClicked(int idx)

    {

        var itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(idx);

        var reason = GetItemCanNotUseReason(itemProperty);

        // This works because all reason flags are non-negative bits, so any set bit is greater
        // than None.
        if (reason > ItemCanNotUseReason.None)

        {

            var reasonString = GetReasonString(reason);

            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", reasonString, LeTextAnimatorManager.Red); 

        }

        else

        {

            CurrItemCount = Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(idx);

            CurrItemId = idx;

            CurrentOperation = ItemBagManager.InBagItemOperation.Use;

            if (itemProperty.RelevanceType == ItemRelevaceType.SkillScroll || itemProperty.RelevanceType == ItemRelevaceType.HP_Potion || itemProperty.RelevanceType == ItemRelevaceType.XP_Scroll)

            {

                ViewHeroItemUse useView = UIManager.Instance.GetViewByType(typeof(ViewHeroItemUse)) as ViewHeroItemUse;

                useView.OpenView(Level.Instance.PlayerRole.CurActiveHero, itemProperty.Id);

            }

            else if(itemProperty.RelevanceType == ItemRelevaceType.Build_Building)

            {

                OnClose(0);

                Level.Instance.gameScene.BuildABuildingByItem(itemProperty.Id); 

            }
            else if (itemProperty.RelevanceType == ItemRelevaceType.Rune)
            {
                var runeUpgradeView = UIManager.Instance.GetViewByType(typeof(ViewRuneUpgrade)) as ViewRuneUpgrade;
                if (runeUpgradeView != null)
                {
                    runeUpgradeView.OpenView(itemProperty.Id);
                }
            }
            else if (itemProperty.RelevanceType == ItemRelevaceType.AddResource)
            {
                MessageBoxManager.Instance.OpenMessageBoxMultiItemUse(itemProperty.Id,
                    UseMultiResItemConfirm);
            }
            else

            {

                Level.Instance.PlayerRole.ItemBagManager.UseItem(idx, 1); 

            }

        }

    }



    /// <summary>
    /// Adds the per-item amount times the chosen count to the matching resource. For example, 100
    /// gold per item with a count of 3 adds 300 gold. The items are consumed after the switch,
    /// whichever case matched.
    /// </summary>
    private void UseMultiResItemConfirm(ItemMacro it)

    {

        var itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(it.ItemId);

        ItemBagManager.ResourceType tp;

        int value;

        ItemBagManager.GetResourceItemAtrribute(itemProperty, out tp, out value);

        switch (tp)

        {

            case ItemBagManager.ResourceType.gold:

                Level.Instance.PlayerRole.ResourceManager.AddGold(value * it.Count);

                break;

            case ItemBagManager.ResourceType.mana:

                Level.Instance.PlayerRole.ResourceManager.AddMana(value * it.Count);

                break;

            case ItemBagManager.ResourceType.soul:

                Level.Instance.PlayerRole.ResourceManager.AddSoul(value * it.Count);

                break;

        }

        Level.Instance.PlayerRole.ItemBagManager.UseItem(it.ItemId, it.Count);

    }



    /// <summary>
    /// Joins the localized texts of every set flag with commas, in enum declaration order, and
    /// trims the trailing comma. For example, HeroLevel | HeroSkillFull gives the text for
    /// "HeroLevel", a comma, then the text for "HeroSkillFull". None gives an empty string.
    /// </summary>
    public static string GetReasonString(ItemCanNotUseReason reason)

    {

        string str = string.Empty;



        foreach (var r in ItemCannotUseReasons)

        {

            if ((r & reason) > 0)

            {

                str += Localization.instance.Get(r.ToString()) + SpliteChar;

            }

        }



        str = str.TrimEnd(SpliteChar.ToCharArray());



        return str;

    }



	/// <summary>
	/// The pending sale is recorded when the dialog opens. OnMessage reacts only if the owned count
	/// later drops.
	/// </summary>
	private void OnBtnSellClicked(int idx)

	{

		MessageBoxManager.Instance.OpenMessageBoxSellBagItem(idx, SellBagItemConfirmFunc);

        CurrItemCount = Level.Instance.PlayerRole.ItemBagManager.GetItemCountById(idx);

        CurrItemId = idx;

        CurrentOperation = ItemBagManager.InBagItemOperation.Sell;

	}



	private void SellBagItemConfirmFunc(int id, int count)

	{

		// Sells the quantity that was confirmed in the dialog.
		Level.Instance.PlayerRole.ItemBagManager.SellItem(id, count);

	}



    /// <summary>

    /// 这个方法允许非Level界面调用

    /// </summary>

    public static ItemInfoPadData GetItemInfoData(int itemId)

    {

        // Uses only static data, so views that have no bag instance can call it. Unlike
        // GetItemPadDataFromPos, it sets no button text, callbacks or UseAble.
        var padData = new ItemInfoPadData();



        var itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);

        if (itemProperty.RelevanceType == ItemRelevaceType.Rune)

        {

            var rune = RuneManager.GetRuneInfo(RuneInfo.GetRunePropertyByItemId(itemProperty.Id).Id);

            padData.RuneLevel = rune.runeProperty.Level;

            padData.Icon = rune.SpriteName;

            padData.ItemAtlasType = ConfigManager.ItemAtlasType.Rune;

            padData.Name = rune.DisplayName;

            padData.Description = rune.Description;

            padData.id = itemProperty.Id;

            padData.RuneTarget = rune.UseTargetDescription;

        }

        else

        {

            padData.Icon = itemProperty.Icon;

            padData.ItemAtlasType = GetAltasTypeByRelevanceType(itemProperty.RelevanceType);

            padData.Name = Localization.instance.Get(itemProperty.ItemName);

            padData.Description = Localization.instance.Get(itemProperty.Description);

            padData.ItemPropertys = GetItemProrpertysData(itemProperty);

            padData.id = itemProperty.Id;

        }



        return padData;

    }



    /// <summary>
    /// Returns false outside Building mode. Otherwise the item is usable only when no reason bit is
    /// set.
    /// </summary>
    private bool GetItemUseAble(ItemProperty property)

    {

        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building) return false;



        var reason = GetItemCanNotUseReason(property);

        return reason == ItemCanNotUseReason.None;

    }



    /// <summary>

    /// 获得物品不可使用的原因,返回ItemCanNotUseReason.None表示物品可使用

    /// </summary>

    /// <param name="itemId"></param>

    /// <returns></returns>

    public static ItemCanNotUseReason GetItemCanNotUseReason(int itemId)

    {

        // Looks the item up by id and delegates to the property overload.
        var property = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);

        return GetItemCanNotUseReason(property);

    }



    /// <summary>
    /// Collects every bit that blocks using this item. Outside Building mode, or while the drop
    /// list view holds untraded items, it returns only GameSceneModeError and skips the per-type
    /// checks. Types with no case here report None.
    /// </summary>
    public static ItemCanNotUseReason GetItemCanNotUseReason(ItemProperty itemProperty)

    {

        var reason = ItemCanNotUseReason.None;



        ViewDropList drop = UIManager.Instance.GetViewByType(typeof(ViewDropList)) as ViewDropList;



        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Building || (drop != null && drop.IsHaveUntradedItems))

        {

            return ItemCanNotUseReason.GameSceneModeError;

        }



        //通用检测，都适用的判定条件

        switch (itemProperty.RelevanceType)

        {

            case ItemRelevaceType.HP_Potion:

                var hero1 = Level.Instance.PlayerRole.CurActiveHero;

                if (!hero1.CanSpeedUpCured()) 

                { 

                    reason |= ItemCanNotUseReason.HeroHpFull; 

                }

                break;



            case ItemRelevaceType.SkillScroll:

                

                HeroSkill skillType;

                int skillCount;

                SkillParamParser(itemProperty, out skillType, out skillCount);

                var hero2 = Level.Instance.PlayerRole.CurActiveHero;

                int skillIndex = GetHeroSkillIndex(skillType);



                // The checks run in order, and only the first failing one is reported: wrong hero,
                // then unlock level, then a full skill stock.
                if(!IsSkillBelongHero(hero2.HeroName, skillType))

                {

                    reason |= ItemCanNotUseReason.HeroNotActive;

                }

                else if (hero2.GetSkillUnlockLevel(skillIndex ) > hero2.HeroLevel)

                {

                    reason |= ItemCanNotUseReason.HeroLevel;

                }

                else if (IsHeroSkillFull(hero2, skillIndex))

                {

                    reason |= ItemCanNotUseReason.HeroSkillFull;

                }

                break;



            case ItemRelevaceType.XP_Scroll:

                var hero = Level.Instance.PlayerRole.CurActiveHero;

                if (hero.HeroLevel >= hero.MaxLevel)

                {

                    reason |= ItemCanNotUseReason.HeroLevelFull;

                }

                break;



            case ItemRelevaceType.Build_Building:

                //主城不够等级，该建筑为满。

                var parts = itemProperty.Parameters.Split(new char[] { '#' });

                // The first '#'-separated part of Parameters names a BuildingType. Enum.Parse
                // throws if that name is unknown.
                var type = (int)Enum.Parse(typeof(BuildingType), parts[0]);

                int buildcount = Level.Instance.PlayerRole.GetBuildingNumber(type);

                int lmitLevel = Level.Instance.PlayerRole.BuildingMain.LevelMax;

                int lc = BuildingFactory.LimitNum(type, Level.Instance.PlayerRole.BuildingMain.BuildingLevel);

                int lmax = BuildingFactory.LimitNum(type, lmitLevel);

                // For example, owning 3 when the current main level allows 3 and the maximum level
                // allows 5 gives MainBuildingLevel. Owning 5 gives BuildingLimited. Owning fewer
                // than the current limit gives no reason.
                if (buildcount >= lc)

                {

                    if (buildcount < lmax)
                    {
                        reason |= ItemCanNotUseReason.MainBuildingLevel;
                    }
                    else
                    {
                        reason |= ItemCanNotUseReason.BuildingLimited;
                    }
                }

                break;

            case ItemRelevaceType.Add_Title:

                int titleId = itemProperty.RelevanceId;

                if (TitleManager.Instance.IsPlayerOwnedTitle(titleId))

                {

                    reason |= ItemCanNotUseReason.PlayerTitleReduplicate;

                }

                break;



            case ItemRelevaceType.Rune:

                

                var makeRule = CharacterDefineData.Instance.Manager.RuneMakeRuleData.GetPropertyByKeyName(RuneInfo.GetRunePropertyByItemId(itemProperty.Id).Level);

                

                // With no make rule for the rune's level, the rune is reported usable. A rule
                // whose next level equals its base level marks the rune as maxed. Otherwise the
                // rune must be owned in at least MinUpgradeCount.
                if (makeRule != null)

                {

                    if (makeRule.NextRuneLevel == makeRule.BaseRuneLevel)

                    {

                        reason |= ItemCanNotUseReason.CRAFT_RUNE_LEVEL_MAX;

                    }

                    else

                    {

                        var item = Level.Instance.PlayerRole.ItemBagManager.GetOwnedItemById(itemProperty.Id);

                        if (item == null || item.Count < makeRule.MinUpgradeCount)

                        {

                            reason |= ItemCanNotUseReason.RuneLessThanMin;

                        }

                    }

                }

                break;



            case ItemRelevaceType.AddResource:

                ItemBagManager.ResourceType tp;

                int value = 0;

                ItemBagManager.GetResourceItemAtrribute(itemProperty, out tp, out value);

                // Only soul resources need an arena of level 1 or higher. Gold and mana items have
                // no further check here.
                if (tp == ItemBagManager.ResourceType.soul)

                {

                    if (Level.Instance.PlayerRole.BuildingArena == null || Level.Instance.PlayerRole.BuildingArena.BuildingLevel < 1)

                    {

                        reason |= ItemCanNotUseReason.ArenaHaventConstructed;

                    }

                }

                break;

            case ItemRelevaceType.RefillChallenge:

                // The arena check comes first, so a missing arena never also reports the challenge
                // limit.
                if (Level.Instance.PlayerRole.BuildingArena == null || Level.Instance.PlayerRole.BuildingArena.BuildingLevel < 1)
                {
                    reason |= ItemCanNotUseReason.ArenaHaventConstructed;
                }
                else if (Level.Instance.PlayerRole.ChallengeCount >= Level.Instance.PlayerRole.MaxChallengCount)
                {
                    reason |= ItemCanNotUseReason.ChallengeChanceFull;
                }
                break;
        }

        return reason;

    }



    /// <summary>
    /// The listed skills use skill slot 1 and all others use slot 0. The result indexes unlock
    /// levels and skill counts on the hero.
    /// </summary>
    private static int GetHeroSkillIndex(HeroSkill skillType)

    {

        switch (skillType)

        {

            case AutoGenerate.Type.HeroSkill.Command:

            case AutoGenerate.Type.HeroSkill.Teleport:

            case AutoGenerate.Type.HeroSkill.Blizzard:

            case AutoGenerate.Type.HeroSkill.Refraction:

            case AutoGenerate.Type.HeroSkill.Wild:

                return 1;

            default:

                return 0;

        }

    }



    /// <summary>
    /// Parameters has the form "SkillName#count". Enum.Parse or int.Parse throws if a part is
    /// missing or malformed.
    /// </summary>
    private static void SkillParamParser(ItemProperty itemProperty, out HeroSkill skillType, out int skillCount)

    {

        DebugLog.Assert(itemProperty.RelevanceType == ItemRelevaceType.SkillScroll, "the item type is wrong!!!");



        var parts = itemProperty.Parameters.Split(new char[] { '#' });

        skillType = (HeroSkill)Enum.Parse(typeof(HeroSkill), parts[0]);

        skillCount = int.Parse(parts[1]);

    }



    protected static bool IsHeroSkillFull(HeroBase hero, int skillIndex)

    {

        // Cooldowns are updated first so the available count is current. The skill is full when
        // available is greater than or equal to the buffered maximum.
        Level.Instance.PlayerRole.heroSummonManager.UpdateSkillCollDown();

        return hero.GetSkillAvailableCount(skillIndex) >= hero.GetBufferedSkillMaxvAilableCount(skillIndex);

    }



    /// <summary>
    /// Each hero owns exactly two of the listed skills. A skill not listed throws.
    /// </summary>
    protected static bool IsSkillBelongHero(HeroName heroType, HeroSkill skillType)

    {

        switch(skillType)

        { 

            case HeroSkill.Warp:

            case HeroSkill.Refraction:

                return HeroName.Ninja == heroType;



            case HeroSkill.SummonPet:

            case HeroSkill.Wild:

                return HeroName.Hunter == heroType;



            case HeroSkill.Guardian:

            case HeroSkill.Teleport:

                return HeroName.Priest == heroType;



            case HeroSkill.EnergyWave:

            case HeroSkill.Command:

                return HeroName.Swordman == heroType;



            case HeroSkill.Frost:

            case HeroSkill.Blizzard:

                return HeroName.Mage == heroType;



            case HeroSkill.WaterElemental:

            case HeroSkill.IceArmor:

                return HeroName.Wizzard == heroType;



            default:

                throw new Exception("the skill can not be recorgnize!!" + skillType);

        }

    }

    

    /// <summary>
    /// Builds the effect description lines shown in the info pad, one line per supported type.
    /// Add_Title and any unlisted type give an empty list.
    /// </summary>
    public static List<ItemDataBase> GetItemProrpertysData(ItemProperty item)
    {
        List<ItemDataBase> ret = new List<ItemDataBase>();
        switch (item.RelevanceType)
        {
            case ItemRelevaceType.HP_Potion:
                ItemHeroSkillPropertyData data1 = new ItemHeroSkillPropertyData();
                // Parameters is read as an invariant-culture fraction, and P0 shows it as a whole
                // percentage. For example, "0.25" shows as 25 percent.
                float hp = float.Parse(item.Parameters, System.Globalization.CultureInfo.InvariantCulture);
                data1.title = string.Format(Localization.instance.Get("ITEMEFFECT_HP_POTION"), hp.ToString("P0"));
                ret.Add(data1);
                break;
            case ItemRelevaceType.SkillScroll:
                ItemHeroSkillPropertyData data2 = new ItemHeroSkillPropertyData();

                var skillStr = Localization.instance.Get("ITEMEFFECT_SKILL_SCROLL");
                HeroSkill skillType;
                int skillCount;
                SkillParamParser(item, out skillType, out skillCount);
                data2.title = string.Format(skillStr, skillCount, Localization.instance.Get("HERO_SKILLS_" + skillType.ToString()));
                ret.Add(data2);
                break;
            case ItemRelevaceType.XP_Scroll:
                ItemHeroSkillPropertyData data3 = new ItemHeroSkillPropertyData();
                data3.title = string.Format(Localization.instance.Get("ITEMEFFECT_XP_SCROLL"), item.Parameters);
                ret.Add(data3);
                break;
            case ItemRelevaceType.Rune:
                ItemHeroSkillPropertyData data4 = new ItemHeroSkillPropertyData();
                var rune = RuneManager.GetRuneInfo(item.RelevanceId);
                data4.title = rune.Description;
                ret.Add(data4);
                break;
            case ItemRelevaceType.AddResource:
                ItemHeroSkillPropertyData data5 = new ItemHeroSkillPropertyData();
                ItemBagManager.ResourceType tp;
                int value = 0;
                ItemBagManager.GetResourceItemAtrribute(item, out tp, out value);
                data5.title = string.Format(Localization.instance.Get("ITEMEFFECT_ADD_RESOURCE"), value, ItemBagManager.GetResourceName(tp));
                ret.Add(data5);
                break;
            case ItemRelevaceType.Build_Building:
                ItemHeroSkillPropertyData data6 = new ItemHeroSkillPropertyData();
                data6.title = string.Format(Localization.instance.Get("ITEMEFFECT_BUILD_BUILDING"), GetBuildingNameFromItemProperty(item) + Localization.instance.Get("TRAP_FILLED"));
                ret.Add(data6);
                break;
            case ItemRelevaceType.RefillChallenge:
                //添加刷新挑战次数，道具描述
                ItemHeroSkillPropertyData data7 = new ItemHeroSkillPropertyData();
                data7.title = Localization.instance.Get("ITEMEFFECT_REFILLCHALLENG");
                ret.Add(data7);
                break;
        }
        return ret;
    }



    public static string GetBuildingNameFromItemProperty(ItemProperty itemProperty)

    {

        DebugLog.Assert(itemProperty != null && itemProperty.RelevanceType == ItemRelevaceType.Build_Building);



        // The building type is the first '#'-separated part, and its display name uses the key
        // "<Type>_NAME".
        var str = itemProperty.Parameters.Split(new char[] { '#' });

        if (str.Length <= 0) return null;

        var strName = (BuildingType)Enum.Parse(typeof(BuildingType), str[0]);

        return Localization.instance.Get(strName.ToString() + "_NAME");

    }

   



    /// <summary>
    /// The close callback is cleared so a second press does nothing until OnEnable binds it again.
    /// Both branches close the bag. When the drop list view holds dropped items, it is reopened
    /// with the battle drops.
    /// </summary>
    protected void OnClose(int idx)

    {

        btnClose.SetBtnCallback(0, null);

        ViewDropList drop = UIManager.Instance.GetViewByType(typeof(ViewDropList)) as ViewDropList;



        if (drop._dropList != null && drop._dropList.Count > 0)

        {

            CloseView(0);

            drop.OpenView(BattleLogManager.Instance.battleDropedManager.GetDropedItems());

        }

        else

        {

            CloseView(0);

        }

    }



    /// <summary>
    /// Clears the "new" marks and the pending-operation record, so CurrItemId 0 turns off
    /// OnMessage's feedback check.
    /// </summary>
    protected override void CloseView(int idx)

    {

        base.CloseView(idx);

        NewItemData.Clear();

        CurrItemCount = 0;

        CurrItemId = 0;

    }

}
