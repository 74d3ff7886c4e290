/*
 * Shows a random sample of clans. The sample is fetched with a clan list request and held in the
 * search buffer that PanelClanSearch shares. Refresh shows the panel, requests a new sample when
 * forced or when none is held, and draws whatever sample the buffer has. The reply handler passes
 * the list to the buffer and redraws from it.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// Clans to join: a sample of all clans from the server; a row opens the clan's details.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanList")]
class PanelClanList : PanelGrid
{
    public UILabel LabelLoading;

    public bool IsWaitForData { get; set; }

    /// <summary>
    /// A forced refresh (or an empty sample) asks the server again; otherwise the sample stays.
    /// </summary>
    public void Refresh(bool force)
    {
        gameObject.SetActive(true);
        List<ClanInfoMacro> sample = PanelClanSearch.SearchBuffer.GetLastResult(ClanSearchBuffer.SearchPlayerType.random);
        if (force || sample.Count == 0)
        {
            IsWaitForData = true;
            LabelLoading.gameObject.SetActive(true);
            // Recorded before sending, because the buffer takes the last search type as the
            // request that the reply answers.
            PanelClanSearch.SearchBuffer.SetLastSearchType(ClanSearchBuffer.SearchPlayerType.random);
            // 0: 全部
            NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanList(MapDataCollection.PlayerId, 0, string.Empty));
        }
        // Draws the held sample at once, so an old sample stays visible until the reply.
        RefreshDatas();
    }

    private void RefreshDatas()
    {
        // Each clan is wrapped in objectData, and ItemClanInfo.FillData receives that wrapper.
        List<ItemDataBase> datas = new List<ItemDataBase>();
        foreach (ClanInfoMacro clan in PanelClanSearch.SearchBuffer.GetLastResult(ClanSearchBuffer.SearchPlayerType.random))
        {
            datas.Add(new ItemDataBase() { objectData = clan });
        }
        RefreshItemsByData(datas, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemClanInfo item = _buttons[i] as ItemClanInfo;
            if (item != null)
            {
                item.FillData(data[i]);
            }
        }
    }

    private void OnEnable()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnDisable()
    {
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        // A destroyed panel compares equal to null. PanelClanSearch listens for the same
        // GcClanList reply, and each panel acts only while its own flag is set.
        if (this == null || !IsWaitForData)
        {
            return;
        }
        GcClanList list = msg.msgBody as GcClanList;
        if (list == null)
        {
            return;
        }
        IsWaitForData = false;
        LabelLoading.gameObject.SetActive(false);
        // The buffer stores the reply; RefreshDatas then reads the random sample back from it.
        PanelClanSearch.SearchBuffer.RefreshResult(list);
        RefreshDatas();
    }
}
