/*
 * Lists shield offers from the shield shop config and buys one for crystals. RefreshItemsByData
 * rewrites a cached list of ItemDataBase objects to match the table. A click first checks the
 * shield cooldown flag, then the crystal balance, then shows a cost dialog. Confirming re-checks
 * both conditions and sends CgBuyShield. When a successful GC_BUY_SHIELD_RESULT arrives, the
 * stored _cost is subtracted from the player's crystals.
 */
using System.Collections.Generic;
using AutoGenerate;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;
using UnityEngine;

/// <summary>
/// Shield store UI panel controller. Responsable for displaying the shield 
/// buttons and buying shields.
/// </summary>
internal class PanelShieldStore : PanelGrid
{
    /// <summary>
    /// Set only when a request is sent.
    /// </summary>
    private int _shieldId;

    /// <summary>
    /// Written by both the click handler and OnBuyShield; the result handler deducts whatever value
    /// it holds when the reply arrives.
    /// </summary>
    private int _cost;
    /// <summary>
    /// Reused across refreshes so existing ItemDataBase objects are updated in place rather than
    /// recreated.
    /// </summary>
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();

    #region public methods

    /// <summary>
    /// Rewrites the cached objects in order, adds objects when the table is longer and trims
    /// extras; 5 cached against 3 rows updates 3 and removes 2.
    /// </summary>
    public void RefreshItemsByData()
    {
        int index = 0;
        var ls = CharacterDefineData.Instance.Manager.ShieldShopConfigData.ShieldShopConfigList;
        foreach (var v in ls)
        {
            ItemDataBase data;
            if (index < _datas.Count)
            {
                data = _datas[index];
            }
            else
            {
                data = new ItemDataBase();
                _datas.Add(data);
            }
            index++;

            data.type = v.ID;
            data.objectData = v;
            data.callback = this.OnBuyShieldClick;
        }

        if(_datas.Count > index)
        {
            _datas.RemoveRange(index, _datas.Count - index);
        }

        // Passes false as the second argument of the base grid refresh.
        RefreshItemsByData(_datas,false);
    }

    #endregion

    #region private methods
    private void OnBuyShieldClick(int idx)
    {
        var shieldConfig = CharacterDefineData.Instance.Manager.ShieldShopConfigData.GetPropertyByKeyName(idx);

        if (shieldConfig == null)
        {
            return;
        }

        _cost = shieldConfig.Cost;

        var enoughCrytal = Level.Instance.PlayerRole.ResourceManager.CanBuy(CostType.Crystal, _cost);
        // The cooldown is checked before the balance, so the red cooldown text appears even when
        // crystals are also short.
        if (MapDataCollection.CanBuyShield == false)
        {
            LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect",
                Localization.instance.Get("SHIELD_COOLDOWN_BUYHINT"),
                LeTextAnimatorManager.Red,
                false);
        }
        else if (enoughCrytal == false)
        {
            MessageBoxManager.Instance.OpenMessageBoxEnterShop(
                Localization.instance.Get("NOT_ENOUGH_CRYSTAL"),
                UtilityEx.TranTextBySymbol(Localization.instance.Get("GET_MORE_CRYSTAL"), "&n&",
                    (_cost - Level.Instance.PlayerRole.Crystal).ToString()),
                Localization.instance.Get("ENTER_SHOP"), OnEnterResourceBought, (int)CostType.Crystal);
        }
        else
        {
            // The shield name comes from the key "STORE_SHIELD_" plus the config ID; for ID 2 that
            // is "STORE_SHIELD_2".
            MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("BUY_SHIELD_TITLE"), string.Format(Localization.instance.Get("BUY_SHIELD_DESC"),Localization.instance.Get("STORE_SHIELD_"+shieldConfig.ID)),
                shieldConfig.Cost.ToString(),"Crystal", OnBuyShield, idx);
        }
    }

    /// <summary>
    /// Re-checks balance and cooldown because both can change while the dialog is open; if either
    /// fails it does nothing and shows nothing.
    /// </summary>
    private void OnBuyShield(int idx)
    {
        var shieldConfig = CharacterDefineData.Instance.Manager.ShieldShopConfigData.GetPropertyByKeyName(idx);

        if (shieldConfig == null)
        {
            return;
        }

        _cost = shieldConfig.Cost;
        var enoughCrytal = Level.Instance.PlayerRole.ResourceManager.CanBuy(CostType.Crystal, _cost);
        if (enoughCrytal && MapDataCollection.CanBuyShield)
        {
            LoadManager.Instance.PlayLoadingAnim();
            _shieldId = shieldConfig.ID;
            NetMessageCenter.Instance.SendMessageImmediately(new CgBuyShield(MapDataCollection.PlayerId,_shieldId));
        }
    }
    
    /// <summary>
    /// Only the Crystal cost type acts: it switches the store view to the Treasure page and plays
    /// its animation.
    /// </summary>
    public void OnEnterResourceBought(int idx)
    {
        CostType costType = (CostType)idx;
        switch (costType)
        {
            case CostType.Crystal:
                {
                    ViewStoreBuilding viewRuneStore = UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding)) as ViewStoreBuilding;
                    if (viewRuneStore != null)
                    {
                        viewRuneStore.SetStoreType(ViewStore.StoreType.Treasure);
                        viewRuneStore.ActiveAnim(true);
                    }
                }
                break;
            default:
                break;
        }
    }

    private void OnEnable ()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetMessage ,MsgInternalDefine.Network);
    }

    private void OnDisable ()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetMessage, MsgInternalDefine.Network);
    }

    void OnNetMessage (MsgBase msg)
    {
        // Unity's overloaded == treats a destroyed component as null, so late messages are
        // dropped.
        if (this == null)
        {
            return;
        }
        var netMessage = (msg.msgBody as AbstractNetMessage);
        if (netMessage == null)
        {
            return;
        }
        if (netMessage.Type == MessageType.GC_BUY_SHIELD_RESULT)
        {
            // Stops the animation for every shield result, successful or not.
            LoadManager.Instance.StopLoadingAnim();
            var buyShieldResult = netMessage as GcBuyShieldResult;
            if (buyShieldResult.Result)
            {
                Debug.Log(buyShieldResult);
                // Subtracts the cost locally by adding its negative; a failed result leaves
                // crystals unchanged.
                Level.Instance.PlayerRole.ResourceManager.AddCrystal(-1 *_cost);
            }
        }
    }

    #endregion

    #region UIPanelBase

    /// <summary>
    /// Elements of _buttons that are not ItemShieldStoreButton are skipped; the list must be at
    /// least as long as datas.
    /// </summary>
    protected override void FillDataByItemData (List<ItemDataBase> datas)
    {
        for (var i = 0; i < datas.Count; i++)
        {
            var button = _buttons[i] as ItemShieldStoreButton;

            if (button == null)
            {
                continue;
            }


            var info = datas[i];
            button.FillData(info);
        }
    }

    #endregion

}
