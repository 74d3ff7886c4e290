/*
 * Fills a grid of ItemStoreMainBtn buttons, one per store category. Each button gets a tip event,
 * and the Resources, Military and Defence buttons also get a menu item that shares this panel's
 * button list and the store view's close button. A GUI listener added during filling refreshes the
 * first button when the purchase count changes, and OnDisable removes it. Selections are forwarded
 * to the delSelStoreType delegate.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Store UI panel controller. Responsable for displaying diffrent buttons 
/// according to type.
/// </summary>
[AddComponentMenu("UI/Panels/PanelStore")]
internal class PanelStore : PanelGrid
{
    #region public methods

    //get a selector delegate.you can regiest many selector call back
    public DelSelStoreType delSelStoreType;

    #endregion

    #region private methods

    /// <summary>
    /// The listener is added on every fill but removed only in OnDisable; there is no matching
    /// OnEnable here.
    /// </summary>
    protected override void FillDataByItemData (List<ItemDataBase> data)
    {
        MsgCenter.GUICenter.AddListener(OnGUIMessage,MsgInternalDefine.UI);	//refresh crystal button
        for (var i = 0; i < data.Count; i++)
        {
            var button = _buttons[i] as ItemStoreMainBtn;

            if (button == null)
            {
                continue;
            }
            // Every data entry paired with an ItemStoreMainBtn must be an ItemStoreMainBtnData,
            // since info.storeType is read without a null check.
            var info = data[i] as ItemStoreMainBtnData;
            button.FillData(info);
            RegiestTipEvent(button, info.storeType);
        }
    }

    /// <summary>
    /// Treasure, EXP and unlisted types register no tip and no menu item.
    /// </summary>
    protected void RegiestTipEvent(ItemStoreMainBtn btn, int type)
    {
        ViewStore.StoreType storeType = (ViewStore.StoreType)type;
        EventButton eventButton = null;
        switch (storeType)
        {
            case ViewStore.StoreType.Treasure:
                break;
            case ViewStore.StoreType.Resources:
                eventButton = GetBtnComponent(btn);
                eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnRes);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                // The menu item is given this panel's _buttons list as its item list.
                btn.EventMenuItem.ItemList = _buttons;
                var view = UIManager.Instance.GetViewByType(typeof(ViewStore)) as ViewStore;
                if (view != null)
                {
                    // The close button is attached only when a ViewStore view can be found.
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                }
                break;
            case ViewStore.StoreType.Military:
                eventButton = GetBtnComponent(btn);
                eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnArmy);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = _buttons;
                view = UIManager.Instance.GetViewByType(typeof(ViewStore)) as ViewStore;
                if (view != null)
                {
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                }
                break;
            case ViewStore.StoreType.Defence:
                eventButton = GetBtnComponent(btn);
                eventButton.RegiestTipEvent(AutoGenerate.Type.TipButtonType.BtnDef);
                if (btn.EventMenuItem == null)
                {
                    btn.EventMenuItem = new EventMenuItem();
                }
                btn.EventMenuItem.ItemList = _buttons;
                view = UIManager.Instance.GetViewByType(typeof(ViewStore)) as ViewStore;
                if (view != null)
                {
                    btn.EventMenuItem.EventItemClose = view.btnClose;
                }
                break;
            case ViewStore.StoreType.EXP:
                break;
            default:
                break;
        }
    }

    protected EventButton GetBtnComponent(ItemStoreMainBtn btn)
    {
        var eventButton = btn.GetComponent<EventButton>();
        if (eventButton == null)
        {
            eventButton = btn.gameObject.AddComponent<EventButton>();
        }
        return eventButton;
    }

    /// <summary>
    /// Forwards the chosen store type to the delegate; nothing happens when it is null.
    /// </summary>
    private void OnSelect (int type)
    {
        if(delSelStoreType!=null)
            delSelStoreType(type);
    }

    /// <summary>
    /// Matches on storeButtonType and returns the first hit, or null when no button matches.
    /// </summary>
    public ItemStoreMainBtn GetStoreButton(int storeType)
    {
        for(var i = 0; i < _buttons.Count; i++)
        {
            var button = _buttons[i] as ItemStoreMainBtn;

            if (button != null && button.storeButtonType == storeType)
            {
                return button;
            }
        }

        return null;
    }

    private void OnDisable()
    {
        MsgCenter.GUICenter.RemoveListener(OnGUIMessage,MsgInternalDefine.UI);
    }

    private void OnGUIMessage(MsgBase note)
    {
        if (this == null)
        {
            return;
        }
        var msgUI = note as MsgUI;

        if (msgUI != null && msgUI.msgType == MsgUIDefine.onBuyIapCountChanges)
        {
            // Only the button at index 0 is refreshed, and it must be an ItemStoreMainBtn because
            // the cast is not null-checked.
            if(_buttons != null && _buttons.Count > 0)
            {
                (_buttons[0] as ItemStoreMainBtn).Refresh();								
            }
        }
    }
    #endregion

    /// <summary>
    /// Signature for selection callbacks; it receives the store type as an int.
    /// </summary>
    public delegate void DelSelStoreType(int type);
}
