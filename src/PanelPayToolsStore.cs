/*
 * Runs the shop grid for shields and pay-for tools (timed production or speed buffs). The rows are
 * built once from the shield config list followed by the pay-props definitions, and each row
 * carries the click handler for its kind. A shield purchase goes through cooldown and crystal
 * checks and a confirm dialog, then a network request. The result arrives through the network
 * listener, which deducts crystals. A tool purchase checks that its buff is not already running,
 * confirms the price, then sends a request through MsgTools and deducts the cost when the response
 * reports success. A buff message refreshes the list.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using LeLocalization;
using UnityEngine;
using Message;

class PanelPayToolsStore : PanelGrid
{
    /// <summary>
    /// Built lazily on first refresh and reused afterwards; later refreshes only redraw it.
    /// </summary>
    private List<ItemDataBase> _datas;

    /// <summary>
    /// The shield last clicked; its cost is deducted when a successful buy-shield result arrives.
    /// </summary>
    private ShieldShopConfig _shieldConfig;

    /// <summary>
    /// The pay-props type being bought, kept between the confirm dialog and the asynchronous
    /// response.
    /// </summary>
    private int _waitBuyPropsType;

    public void RefreshItemsByData(bool resetPosition = false)
    {
        if (_datas == null)
        {
            _datas = new List<ItemDataBase>();

            var shieldList = CharacterDefineData.Instance.Manager.ShieldShopConfigData.ShieldShopConfigList;
            foreach (var property in shieldList)
            {
                ItemDataBase f = new ItemDataBase();
                // Shield rows are keyed by config ID and tool rows by the numeric PayPropsType.
                f.type = property.ID;
                f.objectData = property;
                f.callback = OnBuyShieldClick;
                _datas.Add(f);
            }

            var payPropsList = CharacterDefineData.Instance.Manager.PayPropsDefinesData.PayPropsDefinesList;
            foreach (var property in payPropsList)
            {
                ItemDataBase f = new ItemDataBase();
                f.type = (int)property.PayPropsType;
                f.callback = OnPayToolBuyClick;
                f.objectData = property;
                _datas.Add(f);
            }
        }
        RefreshItemsByData(_datas, resetPosition);
    }

    /// <summary>
    /// idx is used as the shield config key. The cooldown check comes before the crystal check, so
    /// a player on cooldown sees the cooldown hint even when short of crystals.
    /// </summary>
    private void OnBuyShieldClick(int idx)
    {
        var nextShield = CharacterDefineData.Instance.Manager.ShieldShopConfigData.GetPropertyByKeyName(idx);
        _shieldConfig = nextShield;
        if (_shieldConfig == null)
            return;

        var cost = _shieldConfig.Cost;

        var isEnough = Level.Instance.PlayerRole.ResourceManager.CanBuy(CostType.Crystal, cost);

        if (!MapDataCollection.CanBuyShield)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("SHIELD_COOLDOWN_BUYHINT"), LeTextAnimatorManager.Red);
        }
        else if (!isEnough)
        {
            // The shortfall is cost minus current crystals; for example, a cost of 50 with 30
            // crystals puts "20" into the hint.
            MessageBoxManager.Instance.OpenMessageBoxEnterShop(Localization.instance.Get("NOT_ENOUGH_CRYSTAL"), UtilityEx.TranTextBySymbol(Localization.instance.Get("GET_MORE_CRYSTAL"), "&n&", (cost - Level.Instance.PlayerRole.Crystal).ToString()),
                Localization.instance.Get("ENTER_SHOP"), OnEnterResourceBought, (int)CostType.Crystal);
        }
        else
        {
            MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("BUY_SHIELD_TITLE"),
                                                 string.Format(Localization.instance.Get("BUY_SHIELD_DESC"), Localization.instance.Get("STORE_SHIELD_" + nextShield.ID)),
                                                 nextShield.Cost.ToString(),"Crystal", OnBuyShield, idx);
        }
    }

    /// <summary>
    /// Repeats both the crystal and the cooldown checks, because either can change while the
    /// confirm dialog is open; the request is sent only if both still pass.
    /// </summary>
    private void OnBuyShield(int idx)
    {
        var nextShield = CharacterDefineData.Instance.Manager.ShieldShopConfigData.GetPropertyByKeyName(idx);
        if (nextShield == null)
            return;
        var cost = nextShield.Cost;
        var isEnough = Level.Instance.PlayerRole.ResourceManager.CanBuy(CostType.Crystal, cost);
        if (isEnough && MapDataCollection.CanBuyShield)
        {
            // The loading animation is stopped by OnNetMessage when the buy-shield result arrives.
            LoadManager.Instance.PlayLoadingAnim();

            NetMessageCenter.Instance.SendMessageImmediately(new CgBuyShield(MapDataCollection.PlayerId, nextShield.ID));
        }
    }

    /// <summary>
    /// Only a crystal shortfall leads anywhere: it opens the store on its treasure tab. Other cost
    /// types do nothing.
    /// </summary>
    public void OnEnterResourceBought(int idx)
    {
        CostType resourceType = (CostType)idx;
        switch (resourceType)
        {
            case CostType.Crystal:
                ViewStoreBuilding view = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                if (view != null)
                {
                    view.SetStoreType(ViewStore.StoreType.Treasure);
                    view.ActiveAnim(true);
                }
                break;
        }
    }

    /// <summary>
    /// Handles only buy-shield results. On success, crystals are reduced locally by the remembered
    /// shield's cost; on failure only the loading animation stops.
    /// </summary>
    void OnNetMessage(MsgBase msg)
    {
        if (this == null)
            return;

        AbstractNetMessage netMessage = msg.msgBody as AbstractNetMessage;
        if (netMessage == null)
            return;
        if (netMessage.Type == MessageType.GC_BUY_SHIELD_RESULT)
        {
            LoadManager.Instance.StopLoadingAnim();
            var shieldBuy = netMessage as GcBuyShieldResult;
            if (shieldBuy.Result)
            {
                Debug.Log(shieldBuy);
                if (_shieldConfig != null)
                {
                    // Adds the negated cost, for example -50 for a shield costing 50.
                    Level.Instance.PlayerRole.ResourceManager.AddCrystal(-1 * _shieldConfig.Cost);
                }
            }
        }
    }

    // Buff element functions
    public static long GetToolBuffLeftTime(int toolId)
    {
        // Returns the remaining time of the tool's buff as applied by a pay tool, or 0 when no
        // such buff is active.
        long result = 0;

        var tool = (PayPropsType)toolId;
        var buffType = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName(tool).BuffType;
        var buff = GameBuffManager.Instance.GetBuff(buffType, AffectReason.payTool);
        if (buff != null)
        {
            result = buff.GetAffectLeftTime(AffectReason.payTool);
        }
        return result;
    }

    /// <summary>
    /// id is the numeric PayPropsType; a tool whose buff still has time left cannot be bought again
    /// until it expires.
    /// </summary>
    private void OnPayToolBuyClick(int id)
    {
        var propsProperty = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName((PayPropsType)id);
        var leftTime = GetToolBuffLeftTime(id);

        string message = string.Empty;
        
        if (leftTime > 0)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("INUSE_CANNOTBUY"), LeTextAnimatorManager.Red);
            return;
        }

        message =
                string.Format(Localization.instance.Get("BUY_EFFECT_NOTE"),
                              LeLocalization.Dynamic.Get((propsProperty.PayPropsType + "_NAME")));
        MessageBoxManager.Instance.OpenMessageBoxOkCancelPrice(Localization.instance.Get("BUY_EFFECT"), message,
            propsProperty.Cost.ToString(), ResourceManager.GetCostTypeIcon(propsProperty.CostType), Localization.instance.Get("OKAY"), Localization.instance.Get("CANCEL"), OnBuyPayToolConfirm, id);
        
    }

    /// <summary>
    /// Stores the tool type before the affordability check, so OnBuy and DelBuyResult know which
    /// tool is in flight.
    /// </summary>
    private void OnBuyPayToolConfirm(int id)
    {
        var curCostType = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName((PayPropsType)id).CostType;
        var curCostValue = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName((PayPropsType)id).Cost;

        _waitBuyPropsType = id;
        var isCanBuy = Level.Instance.PlayerRole.ResourceManager.CanBuy(curCostType, curCostValue);
        if (isCanBuy == false)
        {
            Level.Instance.PlayerRole.ResourceManager.Cost(curCostType, curCostValue);
            return;
        }

        OnBuy();
    }

    private void OnBuy()
    {
        
        // Returns without sending while MsgTools is waiting for an earlier response, so at most
        // one purchase is outstanding.
        if (MsgTools.Instance.IsWait())
        {
            return;
        }

        // The level is saved to the server before the purchase request is sent.
        Level.Instance.LevelSave2Server();
        LoadManager.Instance.PlayLoadingAnim();

        var request = new Message.CgBuyProps(MapDataCollection.PlayerId, _waitBuyPropsType);

        MsgTools.Instance.SendMsgAndWaitResponse(request,
            DelBuyResult, MessageType.GC_BUY_PROPS_RESULT, DelParseBuyResponse);
    }

    /// <summary>
    /// Maps the reply to a wait state: Successful only for a buy-props result whose Result is true,
    /// Nothing for anything else.
    /// </summary>
    private int DelParseBuyResponse(IInGameMessage msg)
    {
        var response = msg as GcBuyPropsResult;
        if (response == null)
        {
            return (int)MsgTools.WaitReturnState.WRS_Nothing;
        }

        return response.Result ? (int)MsgTools.WaitReturnState.WRS_Successful : (int)MsgTools.WaitReturnState.WRS_Nothing;
    }

    /// <summary>
    /// Takes the cost locally only after the server confirms, then posts a delayed AddPayBuff
    /// message; OnBuffModified picks that up and redraws the list.
    /// </summary>
    private void DelBuyResult(int result)
    {
        if (result == (int)MsgTools.WaitReturnState.WRS_Successful)
        {
            var curCostType = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName((PayPropsType)_waitBuyPropsType).CostType;
            var curCostValue = CharacterDefineData.Instance.Manager.PayPropsDefinesData.GetPropertyByKeyName((PayPropsType)_waitBuyPropsType).Cost;
            Level.Instance.PlayerRole.ResourceManager.Cost(curCostType, curCostValue);
            MsgCenter.GUICenter.SendDelayMsg(new MsgBuff(MsgBuffDefine.AddPayBuff));
        }
    }

    /// <summary>
    /// Picks the sprite name for a tool. The skill-recharge tool uses the active hero's name
    /// followed by "Icon" and is empty when no hero is active; unlisted types are empty.
    /// </summary>
    public static string GetPayToolsIcon(PayPropsType type)
    {
        switch (type)
        {
            case PayPropsType.GoldProduceSpeed:
                return "GoldMine";
            case PayPropsType.ManaProduceSpeed:
                return "ManaSource";
            case PayPropsType.TrainingSpeed:
                return "Barracks";
            case PayPropsType.SkillRechargeSpeed:
                HeroInfo heroinfo = Level.Instance.PlayerRole.CurActiveHeroInfo();
                if (heroinfo != null)
                {
                    return ((HeroName)heroinfo.HeroName).ToString() + "Icon";
                }   
                return string.Empty;
            default:
                return string.Empty;
        }
    }

    protected override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Hands each row's raw data to the button at the same index, skipping buttons that are not
    /// pay-tool items.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            var tool = _buttons[i] as ItemPayTool;
            if (tool == null)
                continue;
            var data = datas[i];
            tool.FillData(data);
        }
    }

    /// <summary>
    /// The buff and network listeners are registered only while enabled, so purchase results and
    /// refreshes are handled only while the panel is active.
    /// </summary>
    void OnEnable()
    {
        MsgCenter.GUICenter.AddListener(OnBuffModified, MsgInternalDefine.Buff);
        MsgCenter.NetworkCenter.AddListener(OnNetMessage, MsgInternalDefine.Network);
    }

    void OnDisable()
    {
        MsgCenter.GUICenter.RemoveListener(OnBuffModified, MsgInternalDefine.Buff);
        MsgCenter.NetworkCenter.RemoveListener(OnNetMessage, MsgInternalDefine.Network);
    }

    void OnBuffModified(MsgBase note)
    {
        MsgBuff msgBuff = note as MsgBuff;
        // Refreshes with a position reset only for buff messages and only when the panel's object
        // is active.
        if (msgBuff != null && gameObject.activeSelf)
        {
            RefreshItemsByData(true);
        }
    }
}
