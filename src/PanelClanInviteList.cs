/*
 * Shows the players the server offers for a clan invite, with an invite button on each row.
 * Refresh shows the panel, sends a request when forced or when nothing is cached, and redraws the
 * cached rows at once. The network listener is attached only while the panel is enabled. It takes
 * one reply for each request, gated by IsWaitForData, and rebuilds the cache from that reply.
 */
using System.Collections.Generic;
using Message;
using UnityEngine;

/// <summary>
/// Players the clan leader may invite, as the server proposes them; each row has an invite button.
/// </summary>
[AddComponentMenu("UI/Panels/PanelClanInviteList")]
class PanelClanInviteList : PanelGrid
{
    public UILabel LabelLoading;
    public UILabel LabelNoPlayer;

    /// <summary>
    /// Rows kept while the panel is hidden, so a refresh that is not forced redraws them without
    /// asking the server. Each row's type is its position in this list.
    /// </summary>
    private readonly List<ItemDataBase> _datas = new List<ItemDataBase>();

    /// <summary>
    /// Set when a request goes out. Cleared by its reply or by disabling the panel, so replies that
    /// arrive while nothing is pending are ignored.
    /// </summary>
    public bool IsWaitForData { get; set; }

    /// <summary>
    /// A forced refresh (or an empty list) asks the server again.
    /// </summary>
    public void Refresh(bool force)
    {
        gameObject.SetActive(true);
        if (force || _datas.Count == 0)
        {
            IsWaitForData = true;
            LabelLoading.gameObject.SetActive(true);
            LabelNoPlayer.gameObject.SetActive(false);
            NetMessageCenter.Instance.SendMessageImmediately(new CgGetInvitedPlayerList(MapDataCollection.PlayerId));
        }
        // Runs even while a request is pending, so the old rows stay under the loading label until
        // the reply replaces them.
        RefreshItemsByData(_datas, false);
    }

    protected override void FillDataByItemData(List<ItemDataBase> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            ItemPlayerInfo item = _buttons[i] as ItemPlayerInfo;
            if (item != null)
            {
                item.FillData(data[i] as ItemPlayerInfoData);
            }
        }
    }

    private void OnInvite(int idx)
    {
        // idx is the row's type, which was set to its position when _datas was built, so it points
        // back to the same player.
        ItemPlayerInfoData data = _datas[idx] as ItemPlayerInfoData;
        MailBoxManager.Instance.InviteJoinClan(data.playerUID);
        LeTextAnimatorManager.ThrowScreenEffect("ui/TextEffect/ScreenTextEffect", Localization.instance.Get("INVITE_SEND"), Color.white, false, 0.0f);
    }

    private void OnEnable()
    {
        MsgCenter.NetworkCenter.AddListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnDisable()
    {
        IsWaitForData = false;
        MsgCenter.NetworkCenter.RemoveListener(OnNetworkMessage, MsgInternalDefine.Network);
    }

    private void OnNetworkMessage(MsgBase msg)
    {
        // A destroyed Unity object compares equal to null, so a message reaching a destroyed panel
        // returns here.
        if (this == null || !IsWaitForData)
        {
            return;
        }
        // Any other network message is skipped and the flag stays set, so the panel keeps waiting
        // for the invite list.
        GcInvitedPlayerListResult result = msg.msgBody as GcInvitedPlayerListResult;
        if (result == null)
        {
            return;
        }
        IsWaitForData = false;
        LabelLoading.gameObject.SetActive(false);
        // The reply replaces the whole list. A null player list leaves it empty and shows the
        // no-player label.
        _datas.Clear();
        if (result.InvitedPlayerList != null)
        {
            foreach (InvitedPlayerMacro player in result.InvitedPlayerList)
            {
                // type is read before the Add, so the first player gets 0, the second 1, and so
                // on.
                _datas.Add(new ItemPlayerInfoData
                {
                    playerUID = player.PlayerId,
                    playerName = TitleManager.FillPlayerNameWithTitle(player.Name, player.CurrentTitle, TitleManager.FillStyle.TwoLineWithBrackets),
                    playerLv = player.Level,
                    playerFame = player.Fame,
                    type = _datas.Count,
                    callback = OnInvite
                });
            }
        }
        LabelNoPlayer.gameObject.SetActive(_datas.Count == 0);
        RefreshItemsByData(_datas, false);
    }
}
