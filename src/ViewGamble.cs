/*
 * Runs a merchant screen that either sells a random equipment roll or shows a pending drop
 * (equipment or bag item) for the player to take or sell. OpenView sets the open type and
 * equipment, and RefreshView uses them to pick the draw screen, the equipment result or the item
 * pad. A roll goes through OnGambleClick, OnDelGamble and StartGambleAnimation, and the end of the
 * grid tween then calls ShowEquipDetailInfo. Take and sell requests go to the inventory, and their
 * answers come back as UI messages handled in OnUIMsg. The static _equipmentInfo is the shared
 * state: non-null means a result is on screen, null means the draw screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewGamble")]
internal class ViewGamble : ViewBase {
    /// <summary>
    /// Chooses the screen. Open4Gamble is the merchant draw, the three Equip types show a pending
    /// equipment piece and the two Item types a pending bag item. The Attack and Defence variants
    /// pick which pending source is read and where the flow goes after a take or sell.
    /// </summary>
    public enum OpenType
    {
        Open4Gamble,

        Open4UntreatedEquipment,

        Open4AttackEquip,
        Open4DefenceEquip,

        Open4AttackItem,
        Open4DefenceItem,
    }

    //Const value
    protected const float TextFadeTime = 0.25f;
    /// <summary>
    /// Sprite shown in the first grid cell before a roll starts and whenever the animation is
    /// reset.
    /// </summary>
    public const string UnkownEquip = "QMark";
    /// <summary>
    /// Gold asked of the resource manager for each roll in OnGambleClick.
    /// </summary>
    public const int GambleCost = 50000;

    //Properties
    public override float ZPos
    {
        get { return -30.0f; }
    }

    //Normal fields
    public UISprite icon;
    public ItemButton btnBag;
    public ItemInventoryBtn BtnGamble;
    public UILabel ManchantText;
    public UILabel title;

    /// <summary>
    /// Text that goes on the merchant label once the fade-out started by MarchentTextFadeIn has
    /// finished.
    /// </summary>
    protected string manchantNewText;

    /// <summary>
    /// Static, so it lasts across openings of the view. Non-null makes the close button ask to sell
    /// the piece and makes RefreshViewAsGamble show the result instead of the draw screen.
    /// ActionAfterDealWithEquipment clears it once the server answers a take or sell.
    /// </summary>
    public static EquipmentInfo _equipmentInfo;
    /// <summary>
    /// Read by the item take and sell handlers, which do nothing while it is null.
    /// </summary>
    public static Message.ItemMacro UntreatedItem;

    public UIGrid itemGrid;
    public Transform gambleCostRoot;
    /// <summary>
    /// Filled once in Init from the grid's children. During a roll, index 0 holds the question mark
    /// and the last index holds the rolled equipment's icon.
    /// </summary>
    protected UISprite[] itemIcons;
    public ParticleSystem _pacicle;
    public Transform womenroot;

    public Transform EquipmentRoot;
    public Transform BagItemRoot;

    public ItemInfoPad ItemInfoPad;

    /// <summary>
    /// Set only by OpenView; every refresh and every server answer branches on it.
    /// </summary>
    protected OpenType _openType;

    //Methods
    protected static readonly AutoGenerate.Type.EquipName[] AllEquipIcons
        = Enum.GetValues(typeof(AutoGenerate.Type.EquipName)) as AutoGenerate.Type.EquipName[];

    /// <summary>
    /// Caches the grid icons only on the first call and renames each to a two-digit index, so the
    /// sprite at index 9 becomes "09".
    /// </summary>
    protected override void Init()
    {
        base.Init();

        btnClose.SetBtnCallback(0, OnCloseClick);

        RegiestTipEvent();

        if (itemIcons == null)
        {
            // Passing true includes inactive children, so hidden cells are counted as well.
            itemIcons = itemGrid.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < itemIcons.Length; ++i)
            {
                itemIcons[i].name = i.ToString("D2");
            }
        }

        BtnGamble.Reset();
    }

    protected override void RegisterLister()
    {
        MsgCenter.GUICenter.AddListener(OnUIMsg, MsgInternalDefine.UI);
    }

    protected override void UnRegisterLister()
    {
        MsgCenter.GUICenter.RemoveListener(OnUIMsg, MsgInternalDefine.UI);
    }

    private void OnUIMsg(MsgBase msg)
    {
        // A destroyed Unity object compares equal to null, so a message that arrives after the
        // view is destroyed is dropped here.
        if (this == null)
        {
            return;
        }

        MsgUI ui = msg as MsgUI;
        if (ui != null)
        {
            switch (ui.msgType)
            {
                case MsgUIDefine.onDealWithEquipmentResult:
                    // The result is only logged; every outcome leads to the same follow-up.
                    var result = (InventoryManager.DealWithPendingEquipmentResult)ui.msgBody;
                    UnityEngine.Debug.Log("ViewGamble recieved:" + result);
                    ActionAfterDealWithEquipment();
                    break;
                case MsgUIDefine.onDealWithUntreatedItemSuccess:
                    ActionAfterDealWithItem();
                    break;
                case MsgUIDefine.onUpdateEquipmentSlotCount:
                    // Only a shown result has a take button; the draw screen's button stays the gamble.
                    if (_equipmentInfo != null)
                        RefreshBagButton();
                    break;
            }
        }
    }

    private void OnGambleClick(int idx)
    {
        // The roll itself happens in OnDelGamble, which is handed to the gold cost request as its
        // callback.
        Level.Instance.PlayerRole.ResourceManager.GoldCost(GambleCost, true, OnDelGamble);
    }

    private void OnDelGamble()
    {
        // Level 1 is used when no hero is active (currentActiveHeroName 0 or less). Otherwise the
        // active hero's level feeds the drop roll, together with the inventory's total luck.
        int playerLevel = 1;
        if (Level.Instance.PlayerRole.currentActiveHeroName > 0)
        {
            playerLevel = Level.Instance.PlayerRole.heroSummonManager.GetHeroByType(
                (AutoGenerate.Type.HeroName)Level.Instance.PlayerRole.currentActiveHeroName).HeroLevel;
        }

        _equipmentInfo = EquipmentDropRule2nd.Instance.getNextDrop(playerLevel,
            Level.Instance.PlayerRole.InvetoryManager.TotalAdditionLuck, null);
        // The server makes the rolled equipment pending (as a battle's drop), takes the gamble's gold
        // and answers with its id.
        Level.Instance.PlayerRole.InvetoryManager.SendAddEquipmentByNameToServer(_equipmentInfo.EquipName, InventoryManager.CreateEquipmentByNameReason.Gamble);

        // The bag, close and gamble buttons stay disabled through the animation;
        // ShowEquipDetailInfo turns them back on when the grid tween ends.
        btnBag.gameObject.SetActive(false);
        btnClose.SetClickEnable(false);
        BtnGamble.SetBtnEnable(false);

        StartGambleAnimation();

        // Analytics event carrying the rolled equipment's enum name as its Type.
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["Type"] = ((AutoGenerate.Type.EquipName)_equipmentInfo.EquipName).ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.ITEM_GAMBLE, dict);
    }

    /// <summary>
    /// Fills the grid for the scroll: the question mark first, random icons in between and the
    /// rolled piece last. With 10 cells, indices 1 to 8 get random icons, index 0 the question mark
    /// and index 9 the roll. The enabled tween then moves the grid, and its end calls
    /// ShowEquipDetailInfo, which ResetGambleAnimation set as the hook.
    /// </summary>
    private void StartGambleAnimation()
    {
        TweenPosition tween = itemGrid.GetComponent<TweenPosition>();

        gambleCostRoot.gameObject.SetActive(false);

        List<string> randomIconNames = new List<string>();
        GetRandomEquipIconSpriteName(randomIconNames, itemIcons.Length - 2);

        for (int i = 0; i < itemIcons.Length - 2; ++i)
        {
            itemIcons[i + 1].spriteName = randomIconNames[i];
        }

        itemIcons[0].spriteName = UnkownEquip;
        itemIcons[itemIcons.Length - 1].spriteName = EquipmentInfo.GetIconNameFromNameType(_equipmentInfo.EquipName);

        tween.enabled = true;
    }

    /// <summary>
    /// Clears output, then appends count random icon names; the same icon may come up more than
    /// once.
    /// </summary>
    protected void GetRandomEquipIconSpriteName(List<string> output, int count)
    {
        output.Clear();
        for (int i = 0; i < count; ++i)
        {
            output.Add(EquipmentInfo.GetIconNameFromNameType((int)AllEquipIcons[UnityEngine.Random.Range(0, AllEquipIcons.Length - 1)]));
        }
    }

    private void OnCloseClick(int idx)
    {
        // With a piece on show, closing means selling it. The dialog shows SellPrice as both the
        // gold and the energy amount, and OnSellAndCloseGamble runs on OK. With nothing shown, the
        // view simply closes.
        if (_equipmentInfo != null)
        {
            MessageBoxManager.Instance.OpenMessageBoxCostOkCancel(
                Localization.instance.Get("TITTLE_LEAVE"),
                UtilityEx.TranTextBySymbol(Localization.instance.Get("ARE_YOU_SURE_SELL"), "&b&", "\"" + EquipmentInfo.GetEquipmentName(((AutoGenerate.Type.EquipName)_equipmentInfo.EquipName)) + "\""),
                _equipmentInfo.SellPrice.ToString(), "Gold",
                _equipmentInfo.SellPrice.ToString(), "Energy",
                Localization.instance.Get("OKAY"),//OKAY
                Localization.instance.Get("CANCEL"),//CANCEL
                OnSellAndCloseGamble, 0);
        }
        else
        {
            DeActiveAnim();
        }
    }

    private void OnSellAndCloseGamble(int idx)
    {
        // A piece from an attack sends the player home before the sale request goes out. The view
        // then closes without waiting for the server's answer.
        if (_openType == OpenType.Open4AttackEquip)
        {
            EventButtonManage.Instance.ClearList();
            Level.OnBackHome(false);
        }
        Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
           InventoryManager.PendingEquipmentOperation.Sell,
           new[] { _equipmentInfo.EquipId },
           true);
        DeActiveAnim();
    }

    /// <summary>
    /// The pad's use button takes the item when the bag has room for one more, and otherwise opens
    /// the item bag to make room. The use button is enabled in both cases, and selling asks for
    /// confirmation first.
    /// </summary>
    private void ShowItemDetailInfo(int itemId)
    {
        ItemInfoPadData data = ViewItemBag.GetItemInfoData(itemId);

        ItemBagManager manager = Level.Instance.PlayerRole.ItemBagManager;
        if (manager.IsBagCouldPutInOneItem(itemId))
        {
            data.UseBtnText = Localization.instance.Get("GET_ITEM");
            data.onBtnUseClicked = OnBtnPutItemToBag;
        }
        else
        {
            data.UseBtnText = Localization.instance.Get("MANAGE_INVENTORY");
            data.onBtnUseClicked = OnBtnOpenItemBag;
        }
        data.UseAble = true;

        data.onBtnSellClicked = OnBtnSellItemClicked;

        ItemInfoPad.FillData(data);
    }

    private void OnBtnOpenItemBag(int idx)
    {
        // Opens the item bag with every filter.
        ViewItemBag bag = UIManager.Instance.GetViewByType(typeof(ViewItemBag)) as ViewItemBag;
        if (bag != null)
        {
            bag.OpenView(ViewItemBag.ItemFilterType.All, true);
        }
    }

    private void OnBtnPutItemToBag(int idx)
    {
        if (UntreatedItem != null)
        {
            // Only the two item open types put the item in the bag, each with its own source; any
            // other type does nothing.
            switch (_openType)
            {
                case OpenType.Open4DefenceItem:
                    Level.Instance.PlayerRole.ItemBagManager.PutUntreatedItemInBag(
                        UntreatedItem.ItemId, ItemBagManager.ItemSourceType.Defence);
                    break;
                case OpenType.Open4AttackItem:
                    Level.Instance.PlayerRole.ItemBagManager.PutUntreatedItemInBag(
                        UntreatedItem.ItemId, ItemBagManager.ItemSourceType.Attack);
                    break;
            }
        }
    }

    private void OnBtnSellItemClicked(int idx)
    {
        if (UntreatedItem != null)
        {
            // Looked up only for the item's display name in the dialog.
            AutoGenerate.Data.ItemProperty item = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(UntreatedItem.ItemId);
            int goldCost;
            int mannaCost;
            // Prices for selling one unit of the item, shown as the dialog's gold and energy
            // amounts.
            ItemBagManager.GetSellItemPrice(UntreatedItem.ItemId, 1, out goldCost, out mannaCost);

            MessageBoxManager.Instance.OpenMessageBoxCostOkCancel(
                Localization.instance.Get("SELL_ITEM"),//SELL_ITEM
                string.Format(Localization.instance.Get("ITEM_SELL"), Localization.instance.Get(item.ItemName)),
                goldCost.ToString(), "Gold",
                mannaCost.ToString(), "Energy",
                Localization.instance.Get("OKAY"),//OKAY
                Localization.instance.Get("CANCEL"),//CANCEL
                OnSellItemConfirmed, idx);
        }
    }

    /// <summary>
    /// The confirmed sale goes to the item bag with the source that matches the open type; other
    /// types do nothing.
    /// </summary>
    private void OnSellItemConfirmed(int idx)
    {
        if (UntreatedItem != null)
        {
            switch (_openType)
            {
                case OpenType.Open4DefenceItem:
                    Level.Instance.PlayerRole.ItemBagManager.SellUntreatedItem(UntreatedItem.ItemId,
                        ItemBagManager.ItemSourceType.Defence);
                    break;
                case OpenType.Open4AttackItem:
                    Level.Instance.PlayerRole.ItemBagManager.SellUntreatedItem(UntreatedItem.ItemId,
                        ItemBagManager.ItemSourceType.Attack);
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the result. It is called with the finished tween at the end of a roll, and with null
    /// from the refresh methods.
    /// </summary>
    private void ShowEquipDetailInfo(UITweener tween)
    {
        // A roll is taken or sold as the server's pending equipment, the last it made.
        List<EquipmentInfo> pending = Level.Instance.PlayerRole.InvetoryManager.GetPendingEquipmentListByType(InventoryManager.InventorySourceType.Attack);
        // Only the end of a gamble roll swaps in the server's last pending attack piece, whose id
        // is what take and sell send. This step expects that list to hold at least one entry.
        if (_openType == OpenType.Open4Gamble && tween != null && pending != null)
        {
            _equipmentInfo = pending[pending.Count - 1];
        }
        // Equipment card with SellEquipClick as its sell handler.
        ItemInventoryBtnData data = new ItemInventoryBtnData(
            _equipmentInfo, Level.Instance.PlayerRole.CurActiveHeroInfo(),
            null, SellEquipClick);
        btnBag.gameObject.SetActive(true);
        btnBag.SetClickEnable(true);
        btnClose.SetClickEnable(true);

        itemGrid.gameObject.SetActive(false);

        if (_openType == OpenType.Open4Gamble && tween != null)
        {
            // Particles play only at the end of a live roll, not when a refresh redraws a result.
            _pacicle.gameObject.SetActive(true);
            _pacicle.Play(true);
        }

        data.equipTips = string.Empty;
        data.equipButtonBar = ItemInventoryBtnData.EquipBottomType.Hide;
        // The merchant line changes only in gamble mode; the dispose modes keep the text set by
        // their refresh.
        if (_openType == OpenType.Open4Gamble)
            MarchentTextFadeIn(Localization.instance.Get("MERCHANT_WORDS_2"));

        RefreshBagButton();

        // A full store adds a red hint to the equipment card, using NGUI's [RRGGBB]...[-] colour
        // markup.
        if (Level.Instance.PlayerRole.InvetoryManager.IsStoreFull())
        {
            data.equipTips = string.Format("[FF2325]{0}[-]", Localization.instance.Get("HINT_CLIENT_INVENTORY_FULL"));
        }

        BtnGamble.Reset();
        BtnGamble.FillData(data);
        BtnGamble.SetBtnEnable(true);
    }

    /// <summary>
    /// Also run on slot count updates while a result is shown, so freeing a slot turns the button
    /// back into "take".
    /// </summary>
    private void RefreshBagButton()
    {
        // The same button takes the piece when the store has room and opens the inventory when the
        // store is full.
        if (Level.Instance.PlayerRole.InvetoryManager.IsStoreFull())
        {
            btnBag.SetBtnCallback(0, OnOpenStoreClick);
            btnBag.SetLabelText(Localization.instance.Get("MANAGE_INVENTORY"));
        }
        else
        {
            btnBag.SetBtnCallback(0, OnPutEquipInStoreClick);
            btnBag.SetLabelText(Localization.instance.Get("GET_ITEM"));
        }
    }

    /// <summary>
    /// Asks to confirm selling from the equipment card, with SellPrice shown for both gold and
    /// energy; OnSellEquip runs on OK.
    /// </summary>
    private void SellEquipClick(int idx)
    {
        MessageBoxManager.Instance.OpenMessageBoxCostOkCancel(
                Localization.instance.Get("SELL_ITEM"),//SELL_ITEM
                UtilityEx.TranTextBySymbol(Localization.instance.Get("ARE_YOU_SURE_SELL"), "&b&", "\"" + EquipmentInfo.GetEquipmentName(((AutoGenerate.Type.EquipName)_equipmentInfo.EquipName)) + "\""),
                _equipmentInfo.SellPrice.ToString(), "Gold",
                _equipmentInfo.SellPrice.ToString(), "Energy",
                Localization.instance.Get("OKAY"),//OKAY
                Localization.instance.Get("CANCEL"),//CANCEL
                OnSellEquip, idx);
    }

    private void OnSellEquip(int idx)
    {
        // The loading animation keeps running until the server's answer reaches
        // ActionAfterDealWithEquipment, which stops it.
        LoadManager.Instance.PlayLoadingAnim();

        // The sale analytics event is skipped while an event is running.
        if (EventManage.Instance.GetEventRun == false)
        {
            if (_equipmentInfo != null)
            {
                NativeBridges.LogEventWithParam(UserLogEventDefine.ITEM_SALE, "Type", ((AutoGenerate.Type.EquipName)_equipmentInfo.EquipName).ToString());
            }
        }

        AudioManager.Instance.PlayClip("sfx_item_sold", AudioManager.AudioType.sfx, false, false);
        Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
                InventoryManager.PendingEquipmentOperation.Sell,
                new[] { _equipmentInfo.EquipId },
                true);
    }
    private void OnPutEquipInStoreClick(int idx)
    {
        // While an event runs, its data is saved before the take request goes out.
        if (EventManage.Instance.GetEventRun)
        {
            EventManage.Instance.SaveEventData(true);
        }
        LoadManager.Instance.PlayLoadingAnim();

        Level.Instance.PlayerRole.InvetoryManager.OperationToPendingEquipmentByIdx(
                InventoryManager.PendingEquipmentOperation.PutToBag,
                new[] { _equipmentInfo.EquipId },
                true);
    }

    /// <summary>
    /// Handles the server's answer to a take or sell by stopping the loading animation and
    /// forgetting the piece. The gamble then returns to its draw screen, an attack piece in attack
    /// mode sends the player home, and the other equipment types close. An item open type throws
    /// before BtnGamble is reset.
    /// </summary>
    private void ActionAfterDealWithEquipment()
    {
        LoadManager.Instance.StopLoadingAnim();
        // Clearing this first makes RefreshViewAsGamble show the draw screen rather than the old
        // result.
        _equipmentInfo = null;
        switch (_openType)
        {
            case OpenType.Open4Gamble:
                RefreshViewAsGamble();
                break;
            case OpenType.Open4UntreatedEquipment:
                DeActiveAnim();
                break;
            case OpenType.Open4AttackEquip:
                // A piece from an attack sends the player home only in attack mode; in any other
                // mode the view just closes.
                if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
                {
                    EventButtonManage.Instance.ClearList();
                    Level.OnBackHome(false);
                }
                else
                    DeActiveAnim();
                break;
            case OpenType.Open4DefenceEquip:
                DeActiveAnim();
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        BtnGamble.Reset();
    }

    private void ActionAfterDealWithItem()
    {
        switch (_openType)
        {
            case OpenType.Open4AttackEquip:
                if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
                {
                    Level.OnBackHome(false);
                }
                else
                    DeActiveAnim();
                break;
            case OpenType.Open4Gamble:
                // The roll, taken or sold, leaves the drop list too; the equipment's answer refreshes the view.
                break;
            default:
                // Only Open4AttackEquip and the gamble are handled; an item result in any other mode
                // throws, including the item open types.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Swaps the merchant line in two steps of TextFadeTime each: 0.25 s out and 0.25 s in, 0.5 s
    /// in all. The new text is stored here and put on the label only once the label is invisible.
    /// </summary>
    private void MarchentTextFadeIn(string text)
    {
        manchantNewText = text;

        TweenAlpha tween = UITweener.Begin<TweenAlpha>(ManchantText.gameObject, TextFadeTime);
        tween.method = UITweener.Method.EaseOut;
        tween.from = 1f;
        tween.to = 0f;
        tween.style = UITweener.Style.Once;
        tween.onFinished = OnTextFadeOutFinish;
    }

    private void OnTextFadeOutFinish(UITweener twn)
    {
        ManchantText.text = manchantNewText;
        TweenAlpha tween = UITweener.Begin<TweenAlpha>(ManchantText.gameObject, TextFadeTime);
        tween.method = UITweener.Method.EaseIn;
        tween.from = 0f;
        tween.to = 1f;
        tween.style = UITweener.Style.Once;
        // Clearing the callback stops the end of the fade-in from swapping the text and fading
        // again.
        tween.onFinished = null;
    }

    private void OnOpenStoreClick(int idx)
    {
        ViewInventoryMain inventory = UIManager.Instance.GetViewByType(typeof(ViewInventoryMain)) as ViewInventoryMain;
        // No hero is preselected when the inventory opens.
        inventory._selHero = null;
        inventory.OpenView(null, true);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Only stores the mode and the piece, and runs the activation animation only if the view is
    /// hidden. Passing null makes the equipment modes look up their pending piece in
    /// RefreshViewAsEquipDispose and makes the gamble mode show its draw screen.
    /// </summary>
    public void OpenView(EquipmentInfo equip, OpenType openType)
    {
        Debug.Log("ViewGamble open:" + openType);
        _openType = openType;
        _equipmentInfo = equip;
        if (this.gameObject.activeSelf == false)
            ActiveAnim(false, false, false);
    }

    public override void RefreshView()
    {
        base.RefreshView();
        // Particles are hidden on every refresh; only the end of a roll turns them on.
        _pacicle.gameObject.SetActive(false);
        BtnGamble.Reset();
        switch (_openType)
        {
            case OpenType.Open4Gamble:
                RefreshViewAsGamble();
                break;
            case OpenType.Open4UntreatedEquipment:
            case OpenType.Open4AttackEquip:
            case OpenType.Open4DefenceEquip:
                RefreshViewAsEquipDispose();
                break;
            case OpenType.Open4AttackItem:
            case OpenType.Open4DefenceItem:
                RefreshViewAsItemDispose();
                break;
        }
    }

    /// <summary>
    /// Shows the item root instead of the equipment root and reads the pending item of the attack
    /// or defence source.
    /// </summary>
    private void RefreshViewAsItemDispose()
    {
        womenroot.gameObject.SetActive(true);
        icon.gameObject.SetActive(false);

        EquipmentRoot.gameObject.SetActive(false);
        BagItemRoot.gameObject.SetActive(true);

        gambleCostRoot.gameObject.SetActive(false);

        title.text = Localization.instance.Get("GET_NEW_ITEM");

        switch (_openType)
        {
            case OpenType.Open4AttackItem:
                ManchantText.text = Localization.instance.Get("GET_ITEM_ATTACK_DESC");
                break;
            case OpenType.Open4DefenceItem:
                ManchantText.text = Localization.instance.Get("GET_ITEM_DEFENSE_DESC");
                break;
        }

        int itemId;

        switch (_openType)
        {
            case OpenType.Open4AttackItem:
                itemId = Level.Instance.PlayerRole.ItemBagManager.GetPendingItemByType(ItemBagManager.ItemSourceType.Attack);
                break;
            case OpenType.Open4DefenceItem:
                itemId = Level.Instance.PlayerRole.ItemBagManager.GetPendingItemByType(ItemBagManager.ItemSourceType.Defence);
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        // -1 marks that there is no pending item; it is logged and still passed on to the info
        // pad.
        if (itemId == -1)
            Debug.LogError("UntreatedItem is NULL");

        ShowItemDetailInfo(itemId);

        // The close button is deactivated while an item is shown.
        if (btnClose != null)
            btnClose.DeActive();
    }

    private void RefreshViewAsGamble()
    {
        womenroot.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        // A result still on show, meaning a roll not yet taken or sold, is redrawn instead of the
        // draw screen. This happens without particles and without rereading the pending list.
        if (_equipmentInfo != null)
        {
            ShowEquipDetailInfo(null);
            return;
        }

        title.text = Localization.instance.Get("Merchant");

        gambleCostRoot.gameObject.SetActive(true);
        btnBag.gameObject.SetActive(true);
        // On the draw screen the bag button becomes the gamble button, with no label and
        // OnGambleClick as its callback. ShowEquipDetailInfo and RefreshBagButton later turn it
        // back into take or manage.
        btnBag.SetLabelText(string.Empty);
        btnBag.SetClickEnable(true);
        btnBag.SetBtnCallback(0, OnGambleClick);

        btnClose.SetClickEnable(true);
        itemGrid.gameObject.SetActive(true);
        // The card shows an empty slot with both of its callbacks removed.
        ItemInventoryBtnData data = ItemInventoryBtnData.EmptyEquipment;
        data.onEquipButtonClick = null;
        data.onEquipSellClick = null;

        BtnGamble.FillData(data);
        ManchantText.text = Localization.instance.Get("MERCHANT_WORDS_1");

        ResetGambleAnimation();
    }

    private void RefreshViewAsEquipDispose()
    {
        womenroot.gameObject.SetActive(true);
        icon.gameObject.SetActive(false);

        EquipmentRoot.gameObject.SetActive(true);
        BagItemRoot.gameObject.SetActive(false);

        gambleCostRoot.gameObject.SetActive(false);

        title.text = Localization.instance.Get("GET_NEW_ITEM");
        switch (_openType)
        {
            case OpenType.Open4UntreatedEquipment:
                ManchantText.text = Localization.instance.Get("GET_ITEM_DESC");
                break;
            case OpenType.Open4AttackEquip:
                ManchantText.text = Localization.instance.Get("GET_ITEM_ATTACK_DESC");
                break;
            case OpenType.Open4DefenceEquip:
                ManchantText.text = Localization.instance.Get("GET_ITEM_DEFENSE_DESC");
                break;
        }

        // Without a piece from OpenView, the attack and defence modes read the pending piece of
        // their own source, while the untreated mode keeps null.
        if (_equipmentInfo == null)
        {
            switch (_openType)
            {
                case OpenType.Open4Gamble:
                    break;
                case OpenType.Open4UntreatedEquipment:
                    break;
                case OpenType.Open4AttackEquip:
                    _equipmentInfo = Level.Instance.PlayerRole.InvetoryManager.GetPendingEquipmentByType(InventoryManager.InventorySourceType.Attack);
                    break;
                case OpenType.Open4DefenceEquip:
                    _equipmentInfo = Level.Instance.PlayerRole.InvetoryManager.GetPendingEquipmentByType(InventoryManager.InventorySourceType.Defence);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            if (_equipmentInfo == null)
            {
                // Logged only for diagnosis; the view carries on with a null piece.
                List<EquipmentInfo> equipAttackList = Level.Instance.PlayerRole.InvetoryManager.GetPendingEquipmentListByType(InventoryManager.InventorySourceType.Attack);
                Debug.Log(equipAttackList.Count);
                Debug.LogError("_equipmentInfo is NULL");
            }
        }

        // The grid tween is rewound here too but stays disabled, so ShowEquipDetailInfo is reached
        // only through the direct call below.
        ResetGambleAnimation();

        BtnGamble.FillData(new ItemInventoryBtnData(
                    _equipmentInfo, Level.Instance.PlayerRole.CurActiveHeroInfo(),
                    null, SellEquipClick));
        ShowEquipDetailInfo(null);
        if (btnClose != null)
            btnClose.DeActive();
        btnBag.SetClickEnable(true);
    }

    /// <summary>
    /// Puts the grid back at its start, with the question mark in the first cell, and arms the
    /// tween. The tween stays disabled until StartGambleAnimation enables it, and
    /// ShowEquipDetailInfo is its end hook, so the result appears when the scroll stops.
    /// </summary>
    private void ResetGambleAnimation()
    {
        itemGrid.transform.localPosition = Vector3.zero;

        TweenPosition tween = itemGrid.GetComponent<TweenPosition>();

        itemIcons[0].spriteName = UnkownEquip;

        tween.Reset();
        tween.onFinished = ShowEquipDetailInfo;
        tween.enabled = false;
    }

    /// <summary>
    /// Locks the card's sell button and the close button and hides the cost display; each part is
    /// skipped when its field is not set.
    /// </summary>
    public void EventLockBtn()
    {
        if (BtnGamble != null)
            BtnGamble.SetBtnSellEnable(false);
        if (btnClose != null)
            btnClose.SetClickEnable(false);
        if (gambleCostRoot != null)
            gambleCostRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Adds an EventButton to the bag button when it lacks one, then registers the get-equipment
    /// tip on it.
    /// </summary>
    private void RegiestTipEvent()
    {
        EventButton btnEvent = btnBag.GetComponent<EventButton>();
        if (btnEvent == null)
        {
            btnEvent = btnBag.gameObject.AddComponent<EventButton>();
        }
        if (btnEvent != null)
        {
            btnEvent.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnGetEquipment);
        }
    }
}
