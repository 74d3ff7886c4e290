/*
 * Shows the player's equipment count against inventory slot capacity, lists items for a selected
 * hero, and lets the player buy one more slot with crystals. OpenView stores the hero and starts
 * the show animation; RefreshView reads the player's inventory manager, updates the labels and the
 * expand button's pulse tween, then reloads the item panel and class bar. Buying runs
 * OnExpandClick, which asks for confirmation, then Expand, which charges crystals and hands
 * OnBoughtExpand to the charge as its callback. That callback logs the purchase, adds one slot and
 * broadcasts the new slot count.
 */
using AutoGenerate.Type;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("UI/Views/ViewInventoryMain")]
class ViewInventoryMain : ViewBase
{
    public PanelInventory inventoryMain;
    public PanelInventoryClassBar classBar;
    public UILabel labelTitle;
    public UILabel labelQuantity;
    public ItemButton btnExpandBag;
    public UILabel noneEquipTips;

    /// <summary>
    /// Hero passed to OpenView and used by RefreshView to fill the item panel; null until OpenView
    /// runs.
    /// </summary>
    [HideInInspector] public HeroInfo _selHero = null;               

    
    public override float ZPos
    {
        get { return -100; }
    }

    public override bool IsShowBackground()
    {
        // The background is shown only when the resolution check returns false.
        return !ItemAdjusterBase.Is3and2Resolution();
    }

    protected override void Init()
    {
        base.Init();

        btnClose.SetBtnCallback(0, OnClose);

        // Ensures the close and expand buttons each carry an EventButton, adding one if absent,
        // before registering their tip types.
        RegiestTipEvent();
 
        btnExpandBag.SetBtnCallback(0, OnExpandClick);        
    }

    private void OnClose(int idx)
    {
        ViewDropList viewDropList = UIManager.Instance.GetViewByType(typeof(ViewDropList)) as ViewDropList;

        // When the drop list view holds pending drops, closing hands control back to it with the
        // battle's dropped items instead of returning or closing.
        if (viewDropList != null && viewDropList._dropList != null && viewDropList._dropList.Count > 0)
        {
            DeActiveAnim();
            viewDropList.OpenView(BattleLogManager.Instance.battleDropedManager.GetDropedItems());
        }
        // 处理返回到前一个面板
        else if (UIManager.Instance.NeedReturn()) {
            UIManager.Instance.ReturnView();
        } else {
            CloseView(0);
        }
    }

    protected override bool EnableShowHideAnimation
    {
        get
        {
            return true;
        }
    }

    void OnBoughtExpand()
    {
        InventoryManager invetory = Level.Instance.PlayerRole.InvetoryManager;

        Dictionary<string, string> eventTraceParams = new Dictionary<string, string>();
        // The slot count is logged before the increment, so buying at 30 slots logs "30" and
        // leaves 31.
        eventTraceParams["Num"] = invetory.CurrentSlot.ToString();
        NativeBridges.LogEventWithParam(UserLogEventDefine.ITEM_BUY_SLOT, eventTraceParams);

        invetory.CurrentSlot++;
        SetInventoryCount(invetory.EquipmentCount, invetory.CurrentSlot);

        // Other listeners learn of the new capacity through this message; the label here is
        // already updated.
        MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUpdateEquipmentSlotCount));
    }

    void OnExpandClick(int idx)
    {
        InventoryManager inventory = Level.Instance.PlayerRole.InvetoryManager;
        // At maximum capacity a red hint is shown and no confirmation dialog opens.
        if (!inventory.CanExpand())
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("HINT_CLIENT_INVENTORY_MAX_LEVEL"), LeTextAnimatorManager.Red, false, 0.0f);
            return;
        }

        // Expand is the confirm callback; it reads the cost again instead of reusing the value
        // displayed here.
        MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("EXPAND_YOUR_INVENTORY"),
            Localization.instance.Get("ARE_YOU_SURE_EXPAND"), 
            inventory.GetExpandCostCrystal().ToString(), 
            "Crystal",
            Expand, 
            0,
            null);
    }

    void Expand(int idx)
    {
        InventoryManager inventory = Level.Instance.PlayerRole.InvetoryManager;
        int cost = inventory.GetExpandCostCrystal();
        // Proceeds when crystals strictly exceed the cost, or in any mode other than Attack
        // whatever the balance; in Attack mode with 50 crystals and a cost of 50 the not-enough
        // hint appears.
        if (Level.Instance.PlayerRole.Crystal > cost || Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Attack)
        {
            // The shared cost context is set before CrystalCost so the charge is recorded as a
            // storage purchase; OnBoughtExpand runs as its completion callback.
            ResourceManager.costCrystalsContex.costEventType = Message.RecordMessageEncoder.CostCrystalsEventType.normal;
            ResourceManager.costCrystalsContex.normalCostType = Message.RecordMessageEncoder.CostCrystalsType.BuyEquipmentStorageCount;
            Level.Instance.PlayerRole.ResourceManager.CrystalCost(inventory.GetExpandCostCrystal(), OnBoughtExpand);
        }
        else
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("NOT_ENOUGH_CRYSTAL"), LeTextAnimatorManager.Red, false, 0.0f);
        }
    }

    public void SetInventoryCount(int count, int total)
    {
        // For 28 items and 30 slots the label reads "28/30".
        labelQuantity.text = count + "/" + total;
        InventoryManager invetory = Level.Instance.PlayerRole.InvetoryManager;
        
        // Fullness is judged against the inventory's CurrentSlot, not the total argument.
        if (count >= invetory.CurrentSlot)
        {
            labelTitle.text = Localization.instance.Get("INVENTORY_FULL");
            
        }
        else
        {
            labelTitle.text = Localization.instance.Get("INVENTORY");
        }
    }

    public void OpenView(HeroInfo hero, bool switchView = true)
    {
        _selHero = hero;

        if (!gameObject.activeSelf)
        {
            ActiveAnim(switchView, false, false);
        }
    }

    public override void RefreshView()
    {
        base.RefreshView();

        Role playerRole = Level.Instance.PlayerRole;
        InventoryManager inventory = playerRole.InvetoryManager;

        int equipCount = inventory.GetEquipmentsCount();
        SetInventoryCount(equipCount, inventory.CurrentSlot);        

        // Besides the title, the expand button's scale tween is enabled to draw attention when
        // full and disabled otherwise; a missing background or tween is skipped.
        if (equipCount >= inventory.CurrentSlot)
        {
            labelTitle.text = Localization.instance.Get("INVENTORY_FULL");
            if( btnExpandBag.background != null)
            {
                TweenScale tweenScale = btnExpandBag.background.GetComponent<TweenScale>();
                if( tweenScale != null)
                {
                    tweenScale.enabled = true;
                }
            }
        }
        else
        {
            labelTitle.text = Localization.instance.Get("INVENTORY");
            if (btnExpandBag.background != null)
            {
                TweenScale tweenScale = btnExpandBag.background.GetComponent<TweenScale>();
                if (tweenScale != null)
                {
                    tweenScale.enabled = false;
                }
            }
        }
       
        // The filter is reset to All on every refresh, discarding any previous selection.
        inventoryMain.currFilter = InventoryFilterType.All;
        inventoryMain.RefreshItemsByData(_selHero, InventoryFilterType.All);

        classBar.RefreshData();
    }

    void OnDelGetInventry(EquipmentInfo newequipment)
    {
        if (newequipment != null)
        {
            // The stored EquipName number is cast to the EquipName enum to log its name.
            Debug.LogWarning("get the equip " + ((EquipName)newequipment.EquipName).ToString());
        }
        else
        {
            Debug.Log("empty");
        }
    }

    void RegiestTipEvent()
    {
        EventButton evtBtn = btnClose.GetComponent<EventButton>();
        if (evtBtn == null)
        {
            evtBtn = btnClose.gameObject.AddComponent<EventButton>();
        }
        evtBtn.RegiestTipEvent(TipButtonType.BtnInventoryBack);

        evtBtn = btnExpandBag.GetComponent<EventButton>();
        if (evtBtn == null)
        {
            evtBtn = btnExpandBag.gameObject.AddComponent<EventButton>();
        }
        evtBtn.RegiestTipEvent(TipButtonType.BtnBuyExpand);
    }

    public override void OnActiveAnimatinStart()
    {
        base.OnActiveAnimatinStart();
        // The item panel stays disabled while the show animation plays and is re-enabled when it
        // finishes.
        inventoryMain.EnableUiPanel(false);
    }

    public override void OnActiveAnimationFinish()
    {
        base.OnActiveAnimationFinish();
        inventoryMain.EnableUiPanel(true);
    }
}
