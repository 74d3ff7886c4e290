/*
 * Shows the rune store entries from the config table as grid buttons and runs the crystal purchase
 * for one entry. A click looks the entry up by key and checks the crystal balance. If the balance
 * is short, the player is offered a jump to the treasure store. Otherwise a cost dialog leads to
 * OnBuyRune, then to ResourceManager.CrystalCost, whose callback OnCostCrystal sends CgBuyRune.
 * The GC_BUY_RUNE_RESULT reply, received through the network listener held between OnEnable and
 * OnDisable, stops the loading animation and on success adds the items and opens the drop list.
 * _runeStoreItem and _isPendingForBuy carry state across these steps.
 */
using System.Collections.Generic;
using AutoGenerate;
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;
using Message;

public class PanelRuneStore : PanelGrid
{
    /// <summary>
    /// Built lazily on the first RefreshItemByData and reused afterwards, so later calls do not
    /// re-read the config table.
    /// </summary>
    private List<ItemDataBase> _datas;

    /// <summary>
    /// The entry chosen in OnBuyRuneItem; OnCostCrystal reads it to build the request, so
    /// OnBuyRuneItem must have run first.
    /// </summary>
    private RuneStoreItem _runeStoreItem;

    /// <summary>
    /// Set by OnCostCrystal once a request is sent; both click handlers return early while it is
    /// set, and only RefreshItemByData clears it.
    /// </summary>
    private bool _isPendingForBuy;

    /// <summary>
    /// Passes the negation of resetPosition to the base RefreshItemsByData.
    /// </summary>
    public void RefreshItemByData(bool resetPosition = false)
    {
        if (_datas == null)
        {
            _datas = new List<ItemDataBase>();
            var ls = CharacterDefineData.Instance.Manager.RuneStoreItemData.RuneStoreItemList;
            foreach (var v in ls)
            {
                // Each entry's type is its RuneStoreType and its callback is OnBuyRuneItem, which
                // receives an int key for the config lookup.
                var data = new ItemDataBase()
                {
                    type = v.RuneStoreType,
                    objectData = v,
                    callback = OnBuyRuneItem
                };
                _datas.Add(data);
            }
        }

        _isPendingForBuy = false;
        RefreshItemsByData(_datas, !resetPosition);
        
    }


    /// <summary>
    /// Assumes _buttons holds at least data.Count elements; elements that are not ItemRuneStoreItem
    /// are skipped.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (var i = 0; i < data.Count; i++)
        {
            var button = _buttons[i] as ItemRuneStoreItem;

            if (button == null)
            {
                continue;
            }


            var info = data[i];
            button.FillData(info);
        }
    }


    private void OnBuyRuneItem(int idx)
    {
        if (_isPendingForBuy)
        {
            return;
        }

        // The int handed to the callback is used as the key into the rune store table.
        var runeStoreItem = CharacterDefineData.Instance.Manager.RuneStoreItemData.GetPropertyByKeyName(idx);
        if (runeStoreItem == null)
        {
            Debug.LogError("Cant find rune store item :" + idx);
            return;
        }

        _runeStoreItem = runeStoreItem;

        var enoughCrytal = Level.Instance.PlayerRole.ResourceManager.CanBuy(CostType.Crystal, runeStoreItem.GemCost);
        if (enoughCrytal == false)
        {
            // The shortfall fills the "&n&" placeholder: a cost of 50 with 30 crystals shows 20.
            MessageBoxManager.Instance.OpenMessageBoxEnterShop(
                Localization.instance.Get("NOT_ENOUGH_CRYSTAL"),
                UtilityEx.TranTextBySymbol(Localization.instance.Get("GET_MORE_CRYSTAL"), "&n&",
                    (runeStoreItem.GemCost - Level.Instance.PlayerRole.Crystal).ToString()),
                Localization.instance.Get("ENTER_SHOP"),OnEnterResourceBought,(int)CostType.Crystal);
        }
        else
        {
            // The description is formatted with RuneCount then RuneLevel; confirming calls
            // OnBuyRune with the same key.
            MessageBoxManager.Instance.OpenMessageBoxCost(Localization.instance.Get("BUY_RUNE_TITLE"),string.Format(Localization.instance.Get("BUY_RUNE_DESC"),runeStoreItem.RuneCount,runeStoreItem.RuneLevel),
                runeStoreItem.GemCost.ToString(),"Crystal", OnBuyRune, idx);
        }
        
    }

    private void OnBuyRune(int idx)
    {
        if (_isPendingForBuy)
        {
            return;
        }

        // Looked up again because the config entry is needed here for GemCost, even though
        // OnBuyRuneItem already found it.
        var runeStoreItem = CharacterDefineData.Instance.Manager.RuneStoreItemData.GetPropertyByKeyName(idx);
        if (runeStoreItem == null)
        {
            Debug.LogError("Cant find rune store item :" + idx);
            return;
        }
        // OnCostCrystal is passed as the continuation that sends the request.
        Level.Instance.PlayerRole.ResourceManager.CrystalCost(runeStoreItem.GemCost, OnCostCrystal);
    }

    private void OnCostCrystal()
    {
        _isPendingForBuy = true;
        LoadManager.Instance.PlayLoadingAnim();
        // Builds the request from _runeStoreItem, not from the key passed to OnBuyRune.
        NetMessageCenter.Instance.SendMessageImmediately(new CgBuyRune(MapDataCollection.PlayerId, _runeStoreItem.RuneStoreType, _runeStoreItem.GemCost));
    }

    private void OnOpenItemBag(int idx)
    {
        // Switches to the interface view before fetching the item bag view, then opens it with the
        // All filter.
        UIManager.Instance.GotoView(Level.Instance.interfaceView,false);
        var view = UIManager.Instance.GetViewByType(typeof(ViewItemBag)) as ViewItemBag;
        view.OpenView(ViewItemBag.ItemFilterType.All,true);           
    }

    public void OnEnterResourceBought(int idx)
    {
        // Only the Crystal cost type does anything: it switches the store view to Treasure and
        // plays its animation.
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

    private void OnEnable()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetMessage ,MsgInternalDefine.Network);
    }

    private void OnDisable()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetMessage, MsgInternalDefine.Network);
    }

    void OnNetMessage(MsgBase msg)
    {
        // Unity's overloaded == reports a destroyed component as null, so a message arriving after
        // destruction is ignored.
        if (this == null)
        {
            return;
        }
        var netMessage = (msg.msgBody as AbstractNetMessage);
        if (netMessage == null)
        {
            return;
        }
        if (netMessage.Type == MessageType.GC_BUY_RUNE_RESULT)
        {
            // Runs for any rune result, successful or not, so the animation started in
            // OnCostCrystal always ends.
            LoadManager.Instance.StopLoadingAnim();            
            var buyRuneResult = netMessage as GcBuyRuneResult;
            Debug.Log(buyRuneResult);
            // A Result of 1 counts as success; any other value only stops the animation.
            if (buyRuneResult.Result == 1)
            {
                Level.Instance.PlayerRole.ItemBagManager.AddShopBuyRuneItemsByMarco(buyRuneResult.UntreatedItemList);
                var logs = BattleLogManager.Instance.battleDropedManager.GetDropedItems();
                // The drop list opens only when the dropped-items log has at least one entry.
                if (logs != null && (logs.Count) > 0)
                {
                    var viewDropList = UIManager.Instance.GetViewByType(typeof(ViewDropList)) as ViewDropList;
                    if (viewDropList != null)
                    {
                        viewDropList.OpenView(logs);
                        viewDropList.SetOpenSource(ViewDropList.ViewOpenSourceType.Shop);
                    }
                }
            }
        }
    }
}
