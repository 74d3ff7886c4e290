/*
 * Drives the activity ranking tab: it requests ranking pages from RankManager, rebuilds the grid
 * of ItemRankActivity rows when a RankActivityRefresh message arrives, and keeps the page widget
 * in step. Page buttons on ItemPageNum come back to OnPageChangedCallback, which picks a target
 * page and sends a new query; the reply arrives later as a message handled by OnRankMsg. Rows
 * report taps as PopupMenu and HideMenu messages; the panel stores the tapped player, builds the
 * menu entries and acts on the chosen one. Messages are handled only while the panel is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;
using UnityEngine;

class PanelRankActivity : PanelGrid
{
    public UILabel LabelLoading;
    public ItemPageNum ItemPageNum;
    public GameObject LoadingAnim;
    public UILabel LabelNone;

    /// <summary>
    /// Player from the most recent popup, read by OnPopupMenuClicked when a menu entry is chosen.
    /// </summary>
    private ActivityPlayerRankingsMacro _player;

    /// <summary>
    /// Set while a forced or paged request is pending; RefreshDatas passes its inverse to
    /// RefreshItemsByData and then clears it.
    /// </summary>
    public bool IsWaitForData { get; set; }

    public PanelRankPlayerPopupMenu PanelRankPlayerPopupMenu { get; set; }

    public void Refresh(bool force = false)
    {
        gameObject.SetActive(true);

        IsWaitForData = force;

        bool hasData = RankManager.Instance.HasDynamicRank;        
        // The "none" label shows when RankManager reports no dynamic ranking, and in that case no
        // query is sent.
        LabelNone.gameObject.SetActive(!hasData);

        if(hasData)
        {
            // Page 0 is sent for the first request; the page buttons send explicit 1-based pages.
            RankManager.Instance.SendQueryRankActivity(force, 0);

            if (force)
            {
                LoadingAnim.gameObject.SetActive(true);
                // The page callback is registered only on forced refreshes when data exists.
                ItemPageNum.SetPageChangeCallback(OnPageChangedCallback);
            }
        }

        if(force)
        {
            // The widget stays hidden until RefreshDatas calls SetPage, which shows it again.
            ItemPageNum.Hide();
        }

        LabelLoading.gameObject.SetActive(force && hasData);
    }

    private void OnPageChangedCallback(ItemPageNum.PageChangeEvent type, int curPage)
    {        
        // The target page comes from RankManager's stored page, not from the curPage argument.
        RankManager.RankPage page = RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypeActivity);
        int finalRankIndex = 0;
        switch (type)
        {
            case ItemPageNum.PageChangeEvent.PageUp:
                // Clamped to 1..MaxPage: on page 1 of 5, PageUp gives Clamp(0, 1, 5) = 1, and on
                // page 5, PageDown gives 5, so the same page is queried again.
                finalRankIndex = Mathf.Clamp(page.CurPage - 1, 1, page.MaxPage);
                break;

            case ItemPageNum.PageChangeEvent.PageDown:
                finalRankIndex = Mathf.Clamp(page.CurPage + 1, 1, page.MaxPage);
                break;

            case ItemPageNum.PageChangeEvent.PageFirst:
                finalRankIndex = 1;
                break;

            case ItemPageNum.PageChangeEvent.PageLast:
                finalRankIndex = page.MaxPage;
                break;
            default:
                throw new ArgumentOutOfRangeException("type");
        }        

        IsWaitForData = true;
        RankManager.Instance.SendQueryRankActivity(true, finalRankIndex);
    }

    private void RefreshDatas()
    {
        LabelLoading.gameObject.SetActive(false);
        LoadingAnim.gameObject.SetActive(false);

        List<ItemDataBase> dataList = new List<ItemDataBase>();   
        foreach (var p in RankManager.Instance.ActivityPlayerRankings)
        {
            var data = new ItemDataBase() { objectData = p };           
            dataList.Add(data);
        }

        // The second argument is true only when no request was pending, so a forced or paged
        // reload passes false.
        RefreshItemsByData(dataList, !IsWaitForData);

        IsWaitForData = false;

        SetDraggablePanelStartCallBack();
        // Page info is read after the new data arrives, so the widget shows the page just loaded.
        RankManager.RankPage newPage = RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypeActivity);
        ItemPageNum.SetPage(newPage.CurPage, newPage.MaxPage);
    }

    private UIDraggablePanel _draggablePanel;

    /// <summary>
    /// Looks up the UIDraggablePanel once and caches it; starting a drag on the list then hides the
    /// popup menu.
    /// </summary>
    private void SetDraggablePanelStartCallBack()
    {
        if (_draggablePanel == null)
        {
            _draggablePanel = GetComponent<UIDraggablePanel>();            
        }

        if(_draggablePanel != null)
        {
            _draggablePanel.OnDragStartCallback = OnDragStartCallback;
        }
    }

    private void OnDragStartCallback()
    {
        PanelRankPlayerPopupMenu.Hide();
    }


    /// <summary>
    /// Rows are filled by position, and any entry whose row is not an ItemRankActivity is skipped.
    /// </summary>
    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            ItemRankActivity item = _buttons[i] as ItemRankActivity;

            if (item != null)
            {
                item.FillData(datas[i]);
            }
        }
    }

    private void OnEnable()
    {
        // Registered here and removed in OnDisable, so rank messages reach this panel only while
        // it is enabled.
        MsgCenter.GUICenter.AddListener(OnRankMsg, MsgInternalDefine.UIRank);
        ItemPageNum.Hide();
    }

    private void OnDisable()
    {
        ItemPageNum.Hide();
        PanelRankPlayerPopupMenu.Hide();
        MsgCenter.GUICenter.RemoveListener(OnRankMsg, MsgInternalDefine.UIRank);
    }

    private void OnDrag(float delta)
    {        
        PanelRankPlayerPopupMenu.Hide();
    }

    private void OnDrag(Vector2 delta)
    {
       
    }

    private void OnRankMsg(MsgBase msg)
    {
        // Unity's overloaded == reports a destroyed component as null, so a message delivered
        // after destruction is dropped.
        if (this == null)
        {
            return;
        }

        // Messages are also ignored while the panel's object is inactive.
        if (!gameObject.activeSelf)
        {
            return;
        }

        var rankMsg = msg as UIRankMsg;
        if (rankMsg != null)
        {
            switch (rankMsg.msgType)
            {
                case MsgUIRankDefine.RankActivityRefresh:
                    RefreshDatas();
                    break;

                case MsgUIRankDefine.PopupMenu:
                    var data = (UIRankMsg.PopupMenu)rankMsg.msgBody;
                    if (data != null)
                    {
                        // Stored before the menu is built so the later click handler knows the
                        // target player.
                        _player = data.PlayerData as ActivityPlayerRankingsMacro;
                        PopupMenu(data);
                    }
                    else
                    {
                        Debug.Log("empty body:" + rankMsg.msgBody.GetType());
                    }

                    break;

                case MsgUIRankDefine.HideMenu:
                    var menu = (UIRankMsg.PopupMenu)rankMsg.msgBody;
                    // The menu closes 0.2 seconds later through a coroutine instead of at once.
                    StartCoroutine(DelayCloseMenu(menu));
                    break;
            }
        }
    }

    private void PopupMenu(UIRankMsg.PopupMenu msg)
    {
        var playerData = msg.PlayerData;

        ActivityPlayerRankingsMacro data = playerData as ActivityPlayerRankingsMacro;
       
            var menus = new List<ItemDataBase>();
            var item = new ItemDataBase()
            {
                lableText = Localization.instance.Get("INTERACT_VIST"),
                callback = OnPopupMenuClicked,
                spriteName = "Eye"
            };
            menus.Add(item);
            // Visit is always offered. The second entry is View Alliance (type 1) when the target
            // has an alliance name; otherwise it is Invite (type 2), offered only when the local
            // player has a clan and passes the manager check.
            if (!string.IsNullOrEmpty(data.AllianceName))
            {
                item = new ItemDataBase()
                {
                    lableText = Localization.instance.Get("INTERACT_VIEW_ALLIANCE"),
                    type = 1,
                    callback = OnPopupMenuClicked,
                    spriteName = "EyeCity"
                };
                menus.Add(item);
            }
            else if (Level.Instance.PlayerRole.ClanManager.HasClan() && Level.Instance.PlayerRole.ClanManager.IsPlayerBeManager())
            {
                item = new ItemDataBase()
                {
                    lableText = Localization.instance.Get("INTERACT_INVITE"),
                    type = 2,
                    callback = OnPopupMenuClicked,
                    spriteName = "ClanInvite"
                };
                menus.Add(item);
            }

            PanelRankPlayerPopupMenu.Popup(msg, menus);
        

    }

    private IEnumerator DelayCloseMenu(UIRankMsg.PopupMenu data)
    {
        yield return new WaitForSeconds(0.2f);
        PanelRankPlayerPopupMenu.Hide(data);
    }

    private void OnPopupMenuClicked(int idx)
    {
        // The index received is cast to RankPlayerMenu; any value outside the three handled
        // entries throws.
        PanelRankPlayerPopupMenu.RankPlayerMenu menuItem = (PanelRankPlayerPopupMenu.RankPlayerMenu)idx;
        switch (menuItem)
        {
            case PanelRankPlayerPopupMenu.RankPlayerMenu.VisitCity:
                BattleLogManager.Instance.RequestGetPlayerDetails(_player.PlayerId);
                break;

            case PanelRankPlayerPopupMenu.RankPlayerMenu.ViewClan:
                UIRankMsg.SendUIRankMsg(MsgUIRankDefine.ViewClanDetail, _player);
                break;

            case PanelRankPlayerPopupMenu.RankPlayerMenu.Invite:
                // After the invite is sent, a localized screen text effect confirms it.
                MailBoxManager.Instance.InviteJoinClan(_player.PlayerId);

                string text = Localization.instance.Get("INVITE_SEND");
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", text, Color.white, false, 0.0f);
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        // Every handled entry ends by hiding the popup menu.
        PanelRankPlayerPopupMenu.Hide();
    }
}
