/*
 * A paged player ranking. Refresh asks RankManager for the rankings. Replies come back as
 * RankPlayerRefresh messages on the GUI channel, and these redraw the rows from
 * RankManager.Instance.PlayerRankings and its page data. Page buttons request a chosen page.
 * PopupMenu messages record the clicked player in _player and build the menu entries, while
 * HideMenu closes the menu after a short delay. The GUI listener is attached only while the panel
 * is enabled, and only the panel that is shown answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// Paged list of the player ranking; a row's click pops up the menu for visit, view alliance and
/// invite, and a button opens the arena's tiers.
/// </summary>
class PanelRankPlayer : PanelGrid
{
    public UILabel LabelLoading;
    public ItemPageNum ItemPageNum;
    public GameObject LoadingAnim;
    public ItemButton ButtonChallengeDetail;

    /// <summary>
    /// The player whose row last opened the menu. Every menu entry acts on this player.
    /// </summary>
    private PlayerRankingsMacro _player;

    /// <summary>
    /// True while a forced or page request is pending. RefreshDatas reads it before clearing it.
    /// </summary>
    public bool IsWaitForData { get; set; }

    /// <summary>
    /// Assigned from outside. OnDisable hides the menu only if it is set.
    /// </summary>
    public PanelRankPlayerPopupMenu PanelRankPlayerPopupMenu { get; set; }

    public void Refresh(bool force = false)
    {
        gameObject.SetActive(true);
        // The loading label shows only on a forced refresh and is hidden again in RefreshDatas.
        LabelLoading.gameObject.SetActive(force);

        ButtonChallengeDetail.SetBtnCallback(0, OnChallengeDetail);
        IsWaitForData = force;
        // Sent on every Refresh with page 0. Page changes send a page from 1 to MaxPage instead.
        RankManager.Instance.SendQueryRankPlayer(force, 0);
        if (force)
        {
            ItemPageNum.SetPageChangeCallback(OnPageChangedCallback);
            // The page control stays hidden until the reply's RefreshDatas sets the pages.
            ItemPageNum.Hide();
        }
    }

    /// <summary>
    /// The arena's tiers take the board's place until their Back button.
    /// </summary>
    private void OnChallengeDetail(int idx)
    {
        UIRankMsg.SendUIRankMsg(MsgUIRankDefine.OpenChallengeDetail);
    }

    private void OnPageChangedCallback(ItemPageNum.PageChangeEvent type, int curPage)
    {
        RankManager.RankPage page = RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypePlayer);
        int finalPageIndex = 0;
        switch (type)
        {
            case ItemPageNum.PageChangeEvent.PageUp:
                // Clamped to the valid range, so PageUp on page 1 asks for page 1 again, and
                // PageDown on the last page asks for that page again.
                finalPageIndex = Mathf.Clamp(page.CurPage - 1, 1, page.MaxPage);
                break;
            case ItemPageNum.PageChangeEvent.PageDown:
                finalPageIndex = Mathf.Clamp(page.CurPage + 1, 1, page.MaxPage);
                break;
            case ItemPageNum.PageChangeEvent.PageFirst:
                finalPageIndex = 1;
                break;
            case ItemPageNum.PageChangeEvent.PageLast:
                finalPageIndex = page.MaxPage;
                break;
            default:
                // Any other page event throws, so a new event value must get its own case here.
                throw new ArgumentOutOfRangeException("type");
        }

        IsWaitForData = true;
        LoadingAnim.gameObject.SetActive(true);
        // Page requests are always forced and show the loading animation until RefreshDatas hides
        // it.
        RankManager.Instance.SendQueryRankPlayer(true, finalPageIndex);
    }

    private void RefreshDatas()
    {
        LabelLoading.gameObject.SetActive(false);
        LoadingAnim.gameObject.SetActive(false);

        List<ItemDataBase> datas = new List<ItemDataBase>();
        // Stays -1 when the viewer is not on this page, and then no jump is made.
        int playerIndex = -1;
        foreach (var p in RankManager.Instance.PlayerRankings)
        {
            // The viewer's own row is scrolled to.
            if (p.PlayerId == MapDataCollection.PlayerId)
            {
                playerIndex = datas.Count;
            }
            datas.Add(new ItemDataBase() { objectData = p });
        }

        // IsWaitForData is cleared only at the end of this method, so this call still knows
        // whether the rows answer a request.
        RefreshItemsByData(datas, !IsWaitForData);

        RankManager.RankPage newPage = RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypePlayer);
        // The page control is set from the page data stored with the reply, not from the page that
        // was asked for.
        ItemPageNum.SetPage(newPage.CurPage, newPage.MaxPage);

        if (playerIndex != -1)
        {
            // Runs after the rows are filled, and the row index equals the player's position in
            // datas.
            JumpToItemImmediately(playerIndex);
        }

        IsWaitForData = false;
    }

    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            ItemRankPlayer item = _buttons[i] as ItemRankPlayer;
            if (item != null)
            {
                item.FillData(datas[i]);
            }
        }
    }

    private void OnEnable()
    {
        MsgCenter.GUICenter.AddListener(OnRankMsg, MsgInternalDefine.UIRank);
        ItemPageNum.Hide();
    }

    private void OnDisable()
    {
        ItemPageNum.Hide();
        if (PanelRankPlayerPopupMenu != null)
        {
            PanelRankPlayerPopupMenu.Hide();
        }
        MsgCenter.GUICenter.RemoveListener(OnRankMsg, MsgInternalDefine.UIRank);
    }

    private void OnRankMsg(MsgBase msg)
    {
        // A destroyed Unity object compares equal to null.
        if (this == null)
        {
            return;
        }

        // The activity panel shares the popup messages, so only the shown panel answers.
        if (!gameObject.activeSelf)
        {
            return;
        }

        var rankMsg = msg as UIRankMsg;
        if (rankMsg == null)
        {
            return;
        }
        switch (rankMsg.msgType)
        {
            case MsgUIRankDefine.RankPlayerRefresh:
                RefreshDatas();
                break;

            case MsgUIRankDefine.PopupMenu:
                var data = rankMsg.msgBody as UIRankMsg.PopupMenu;
                // Menus requested by the activity list share this message and are left to that
                // list.
                if (data != null && data.MenuType == PanelRankPlayerPopupMenu.PopupMenuType.RankPlayer)
                {
                    _player = data.PlayerData as PlayerRankingsMacro;
                    PopupMenu(data);
                }
                break;

            case MsgUIRankDefine.HideMenu:
                // The 0.2 second delay lets a popup for another row take over first. Hide(data)
                // then leaves that newer menu open.
                StartCoroutine(DelayCloseMenu(rankMsg.msgBody as UIRankMsg.PopupMenu));
                break;
        }
    }

    private void PopupMenu(UIRankMsg.PopupMenu msg)
    {
        var menus = new List<ItemDataBase>();
        menus.Add(new ItemDataBase()
        {
            lableText = Localization.instance.Get("INTERACT_VIST"),
            type = (int)PanelRankPlayerPopupMenu.RankPlayerMenu.VisitCity,
            callback = OnPopupMenuClicked,
            spriteName = "Eye"
        });
        // Visit is always offered. View alliance appears when the player has an alliance;
        // otherwise invite appears, but only if the viewer has a clan and is one of its managers.
        if (!string.IsNullOrEmpty(_player.AllianceName))
        {
            menus.Add(new ItemDataBase()
            {
                lableText = Localization.instance.Get("INTERACT_VIEW_ALLIANCE"),
                type = (int)PanelRankPlayerPopupMenu.RankPlayerMenu.ViewClan,
                callback = OnPopupMenuClicked,
                spriteName = "EyeCity"
            });
        }
        else if (Level.Instance.PlayerRole.ClanManager.HasClan() && Level.Instance.PlayerRole.ClanManager.IsPlayerBeManager())
        {
            menus.Add(new ItemDataBase()
            {
                lableText = Localization.instance.Get("INTERACT_INVITE"),
                type = (int)PanelRankPlayerPopupMenu.RankPlayerMenu.Invite,
                callback = OnPopupMenuClicked,
                spriteName = "ClanInvite"
            });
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
        // idx is the entry's type, which PopupMenu set to a RankPlayerMenu value.
        switch ((PanelRankPlayerPopupMenu.RankPlayerMenu)idx)
        {
            case PanelRankPlayerPopupMenu.RankPlayerMenu.VisitCity:
                BattleLogManager.Instance.RequestGetPlayerDetails(_player.PlayerId);
                break;

            case PanelRankPlayerPopupMenu.RankPlayerMenu.ViewClan:
                UIRankMsg.SendUIRankMsg(MsgUIRankDefine.ViewClanDetail, _player);
                break;

            case PanelRankPlayerPopupMenu.RankPlayerMenu.Invite:
                MailBoxManager.Instance.InviteJoinClan(_player.PlayerId);
                LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("INVITE_SEND"), Color.white, false, 0.0f);
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        // The menu closes after any entry is handled.
        PanelRankPlayerPopupMenu.Hide();
    }
}
