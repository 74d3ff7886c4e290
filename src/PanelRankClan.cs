/*
 * Drives the alliance ranking tab: Refresh queries RankManager, and when a RankClanRefresh message
 * arrives, RefreshDatas rebuilds the grid of ItemRankClan rows, updates the page widget and
 * scrolls to the local player's alliance if it is on the page. Page buttons reach
 * OnPageChangedCallback, which works out a 1-based target page, shows the loading animation and
 * sends a forced query. The message listener is attached only while the panel is enabled.
 */
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// Rank Clan Panel
/// </summary>
class PanelRankClan : PanelGrid
{
    public UILabel LabelLoading;
    public ItemPageNum ItemPageNum;
    public UILabel LabelNoClan;
    public GameObject LoadingAnim;

    /// <summary>
    /// True from a forced or paged request until the next RefreshDatas finishes.
    /// </summary>
    public bool IsWaitForData { get; set; }

    public void Refresh(bool force = false)
    {
        LabelLoading.gameObject.SetActive(force);
        gameObject.SetActive(true);
        LabelNoClan.gameObject.SetActive(false);

        IsWaitForData = force;
        // Page 0 is used for the first request; page buttons send explicit pages.
        RankManager.Instance.SendQueryRankClan(force, 0);
        if (force)
        {
            // The page callback is registered only on forced refreshes, and the widget stays
            // hidden until RefreshDatas calls SetPage.
            ItemPageNum.SetPageChangeCallback(OnPageChangedCallback);
            ItemPageNum.Hide();
        }
    }

    private void OnPageChangedCallback(ItemPageNum.PageChangeEvent type, int curPage)
    {        
        RankManager.RankPage page = RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypeClan);

        int finalPageIndex = 0;
        switch (type)
        {
            case ItemPageNum.PageChangeEvent.PageUp:
                // Clamped to 1..MaxPage, e.g. PageUp on page 1 gives 1, and PageDown on page 4 of
                // 4 gives 4 again.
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
                throw new ArgumentOutOfRangeException("type");
        }

        IsWaitForData = true;
        LoadingAnim.gameObject.SetActive(true);   

        RankManager.Instance.SendQueryRankClan(true, finalPageIndex);
    }

    private void RefreshDatas()
    {
        LabelLoading.gameObject.SetActive(false);
        LoadingAnim.gameObject.SetActive(false);

        List<ItemDataBase> datas = new List<ItemDataBase>();
        // Stays -1 when MyClanRank is null or the local player's alliance is not on this page, so
        // no jump happens.
        int playerIndex = -1;
        int idx = 0;
        AllianceRankingsMacro myRank = RankManager.Instance.MyClanRank;
        foreach (var c in RankManager.Instance.ClanRankings)
        {
            ItemDataBase data = new ItemDataBase() { objectData = c };            
            datas.Add(data);            

            if(myRank != null && c.AllianceId == myRank.AllianceId)
            {
                playerIndex = idx;              
            }

            idx++;
        }

        RefreshItemsByData(datas, !IsWaitForData);

        // The empty-state label appears when the page returned no alliances.
        LabelNoClan.gameObject.SetActive(datas.Count == 0);

        RankManager.RankPage newPage = RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypeClan);
        ItemPageNum.SetPage(newPage.CurPage, newPage.MaxPage);

        if(playerIndex != -1)
        {
            // Runs after RefreshItemsByData, with playerIndex matching the row order just built.
            JumpToItemImmediately(playerIndex);
        }        

        // Cleared last, after the page widget and the jump are done.
        IsWaitForData = false;
    }

    protected override void FillDataByItemData(List<ItemDataBase> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            ItemRankClan item = _buttons[i] as ItemRankClan;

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
        MsgCenter.GUICenter.RemoveListener(OnRankMsg, MsgInternalDefine.UIRank);
    }

    private void OnRankMsg(MsgBase msg)
    {
        // Under Unity's overloaded ==, a destroyed component equals null, so late messages are
        // dropped.
        if (this == null)
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            return;
        }

        var rankMsg = msg as UIRankMsg;
        if (rankMsg != null)
        {
            switch (rankMsg.msgType)
            {
                // Only clan refresh messages are handled; all others are ignored.
                case MsgUIRankDefine.RankClanRefresh:
                    RefreshDatas();
                    break;
            }
        }
    }
}
