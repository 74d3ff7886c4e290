using UnityEngine;

/// <summary>
/// A row of the clan event table: who, what happened (a troop request with how many troops it
/// got of how many), and when. Another player's open troop request has a button to give him
/// troops.
/// </summary>
class ItemClanEvent : TableItemBase
{
    public UILabel playerName;
    public UILabel content;
    public UILabel msgTime;
    public ItemButton btnDonate;

    private ItemClanEventInfoData _data;

    public override void FillData(ITableItemData data)
    {
        ItemClanEventInfoData val = data as ItemClanEventInfoData;
        _data = val;
        playerName.text = TitleManager.FillPlayerNameWithTitle(val.msg.SourcePlayerName, val.msg.SourcePlayerTitle, TitleManager.FillStyle.TwoLineWithBrackets);
        if (val.msg.OpertionType == (byte)ClanMailMessageType.Donate)
        {
            content.text = Localization.instance.Get("ALLIANCE_MSG_NEED_REINFORCE") + " " + val.msg.CurCount + "/" + val.msg.MaxCount;
        }
        else
        {
            content.text = MailBoxBase.GetContentByOperationType(val.msg.OpertionType);
        }
        msgTime.text = TimerManager.GetTimePassedDesc((TimerManager.GetMillisecondFromNow() - val.msg.MsgTimeInServer) / 1000);

        bool canDonate = val.msg.OpertionType == (byte)ClanMailMessageType.Donate
            && val.msg.SourcePlayerId != MapDataCollection.PlayerId && val.msg.CurCount < val.msg.MaxCount;
        NGUITools.SetActive(btnDonate.gameObject, canDonate);
        btnDonate.SetBtnCallback(0, OnDonate);
    }

    private void OnDonate(int idx)
    {
        PanelClanMsgTable table = NGUITools.FindInParents<PanelClanMsgTable>(gameObject);
        if (table != null)
        {
            table.OpenDonate(_data.msg);
        }
    }
}
