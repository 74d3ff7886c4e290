using UnityEngine;

/// <summary>
/// A row of the clan event table: who, what happened (a troop request with how many troops it
/// got of how many), and when.
/// </summary>
public class ItemClanEvent : TableItemBase
{
    public UILabel playerName;
    public UILabel content;
    public UILabel msgTime;

    public override void FillData(ITableItemData data)
    {
        ItemClanEventInfoData val = data as ItemClanEventInfoData;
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
    }
}
