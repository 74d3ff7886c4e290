using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// Clan search: the name typed is sent as a loose name search and the clans of the reply are
/// listed; a row opens the clan's details.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanSearch")]
class PanelClanSearch : PanelGrid
{
    /// <summary>
    /// One buffer for the search and the join list, since a clan list reply does not say which
    /// request it answers.
    /// </summary>
    public static readonly ClanSearchBuffer SearchBuffer = new ClanSearchBuffer();

    public UIInput inputName;
    public ItemButton btnSearch;
    public UILabel LabelNoClan;

    public bool IsWaitForData { get; set; }

    protected override void Init()
    {
        base.Init();
        btnSearch.SetBtnCallback(0, OnSearch);
    }

    /// <summary>
    /// A forced refresh starts a new search page; otherwise the last results stay.
    /// </summary>
    public void Refresh(bool force)
    {
        gameObject.SetActive(true);
        if (force)
        {
            SearchBuffer.CleanResult(ClanSearchBuffer.SearchPlayerType.byName);
            inputName.text = string.Empty;
        }
        RefreshDatas();
    }

    private void OnSearch(int idx)
    {
        string name = inputName.text.Trim();
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        IsWaitForData = true;
        SearchBuffer.SetLastSearchType(ClanSearchBuffer.SearchPlayerType.byName);
        // 2: 名称模糊匹配
        NetMessageCenter.Instance.SendMessageImmediately(new CgGetClanList(MapDataCollection.PlayerId, 2, name));
    }

    private void RefreshDatas()
    {
        List<ItemDataBase> datas = new List<ItemDataBase>();
        foreach (ClanInfoMacro clan in SearchBuffer.GetLastResult(ClanSearchBuffer.SearchPlayerType.byName))
        {
            datas.Add(new ItemDataBase() { objectData = clan });
        }
        RefreshItemsByData(datas, false);
        LabelNoClan.gameObject.SetActive(datas.Count == 0 && !string.IsNullOrEmpty(inputName.text));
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
        SearchBuffer.RefreshResult(list);
        RefreshDatas();
    }
}
