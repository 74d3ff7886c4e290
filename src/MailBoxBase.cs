/*
 * Stores clan event and chat messages locally and drops exact duplicates. It also keeps the newest
 * server time of each kind in Level.MailEventData, so callers can decide whether to show a
 * notification bubble. Donation requests are rebuilt as Donate-type events from a donation list.
 * Events are then sorted newest first and clipped to the fifty most recent. Chat messages can be
 * sorted newest first in the same way.
 */
using Message;
using System;
using System.Collections.Generic;

/// <summary>
///用于存储 mailevent 和 chat 消息
/// </summary>
public class MailBoxBase
{
    public List<ClanMessageEventMacro> EventList = new List<ClanMessageEventMacro>();
    public List<ClanMessageChatMacro> ChatList = new List<ClanMessageChatMacro>();
    private const int MaxChatCount = 100;   //聊天消息最大的本地数量
    private const int MaxEventCount = 50;   //事件消息最大的本地数量

    public MailBoxBase()
    {

    }
    /// 增加事件
    public bool AddEvent(ClanMessageEventMacro marco)
    {
        // An event is a duplicate only when its type, source player, server time and both counts
        // all match. A donation whose current count changed is therefore added as a separate
        // entry.
        var alreadyExist = EventList.Find(item => ((item.OpertionType == marco.OpertionType) &&
            (item.SourcePlayerId == marco.SourcePlayerId) &&
            (item.MsgTimeInServer == marco.MsgTimeInServer) &&
            (item.CurCount == marco.CurCount) &&
            (item.MaxCount == marco.MaxCount)));
        if (alreadyExist != null)
        {
            return false;
        }
        EventList.Add(marco);

        //用于判断是否需要显示气泡
        var isNewMsg = marco.MsgTimeInServer > Level.MailEventData.LastEventMessageTime;
        // Returns true only for a message strictly newer than the stored time, and raises the
        // stored time to it. For example, stored 100 and incoming 120 returns true and stores 120.
        // An older or equal-time message is still added but returns false.
        if (isNewMsg)
        {
            Level.MailEventData.LastEventMessageTime = marco.MsgTimeInServer;
        }

        return isNewMsg;
    }
    /// 增加聊天消息
    public bool AddChat(ClanMessageChatMacro marco)
    {
        // Chat duplicates are matched on server time, sender and exact text.
        var alreadyExist = ChatList.Find(item => (item.MsgTimeInServer == marco.MsgTimeInServer) &&
            (item.SourcePlayerId == marco.SourcePlayerId)&&
            (item.ChatText == marco.ChatText));
        if (alreadyExist != null)
        {
            return false;
        }
        ChatList.Add(marco);

        //用于判断是否需要显示气泡
        var isNewMsg = marco.MsgTimeInServer > Level.MailEventData.LastChatMessageTime;
        if (isNewMsg)
        {
            Level.MailEventData.LastChatMessageTime = marco.MsgTimeInServer;
        }

        return isNewMsg;
    }
    /// 刷新捐兵信息
    public bool RefreshDonateMail(List<DonateMacro> donateMacros)
    {
        //移除已有的
        EventList.RemoveAll(item => item.OpertionType == (int)(ClanMailMessageType.Donate));
        //变成新的
        var hasMessage = false;
        // All existing Donate events were removed above, so requests skipped here as fully donated
        // drop out of the list entirely.
        foreach (var marco in donateMacros)
        {
            //如果捐兵已经完成就不用创建消息,联盟快报已经实时刷新
            if (marco.CurrentDonateCount == marco.MaxDonateCount)
                continue;

            var message = new ClanMessageEventMacro(marco.TargetPlayerId,
                marco.TargetPlayerName, 
                marco.TargetPlayerLevel, 
                marco.TargetPlayerTitle, 
                (byte)(ClanMailMessageType.Donate), 
                marco.CurrentDonateCount, 
                marco.MaxDonateCount, 
                marco.TargetDonateTime, 
                -1, 
                string.Empty, 
                null);
            // AddEvent can still reject an entry identical to one added earlier in this loop, such
            // as two identical donate requests in the list.
            var success = AddEvent(message);
            if (success)
                hasMessage = true;
        }
        //重新排序事件消息
        SortAndClipEvent();

        // True if at least one rebuilt donate event is newer than the stored event time.
        return hasMessage;
    }

    /// 刷新捐兵信息 专门处理帝国之门 2014-3-5
    public void RefreshDonateMail()
    {
        //移除已有的如果捐兵完成就移除
        EventList.RemoveAll(item => (item.OpertionType == (int)(ClanMailMessageType.Donate)) && (item.CurCount >= item.MaxCount));
        //重新排序事件消息
        SortAndClipEvent();
    }
    /// 排序事件消息
    public void SortAndClipEvent()
    {
        //EventList 必须保留从服务器接收的最新50条信息,只保留50
        EventList.Sort(SortEventByTime);
        // Sorting must come before clipping. After the descending sort, RemoveRange keeps indices
        // 0 to 49, which are the newest fifty. For example, 60 events drop the 10 oldest and leave
        // 50.
        var stale = EventList.Count;//保留旧的count
        if(EventList.Count == 0)
            return;

        //只保留最新的50条
        if(EventList.Count > MaxEventCount)
            EventList.RemoveRange(MaxEventCount, EventList.Count - MaxEventCount);

        UnityEngine.Debug.Log("SortAndClipEvent current count:" + EventList.Count + ",old count:" + stale);
    }
    /// 排序聊天消息
    public void SortAndClipChat()
    {
        ChatList.Sort(SortChatByTime);
    }
    /// 时间比较
    public static int SortEventByTime(ClanMessageEventMacro mailA, ClanMessageEventMacro mailB)
    {
        if (mailA.MsgTimeInServer == mailB.MsgTimeInServer)
        {
            return 0;
        }
        else
        {
            // The comparison is reversed on purpose, so an older (smaller) time sorts after a
            // newer one and the list runs newest first. List.Sort is not stable, so entries with
            // equal times may change order.
            return (mailA.MsgTimeInServer < mailB.MsgTimeInServer) ? 1 : (-1);
        }
    }
    /// 聊天时间比较
    public static int SortChatByTime(ClanMessageChatMacro mailA, ClanMessageChatMacro mailB)
    {
        if (mailA.MsgTimeInServer == mailB.MsgTimeInServer)
        {
            return 0;
        }
        else
        {
            // Gives the same newest-first order as the event comparer.
            return (mailA.MsgTimeInServer < mailB.MsgTimeInServer) ? 1 : (-1);
        }
    }
    /// 清空
    public void Clean()
    {
        EventList.Clear();
        ChatList.Clear();
    }

    ///根据消息类型获取内容
    public static string GetContentByOperationType(int type)
    {
        // Any type not listed, including Donate, yields an empty string.
        switch ((ClanMailMessageType)type)
        {
            case ClanMailMessageType.Leave:
                return Localization.instance.Get("ALLIANCE_MSG_PLAYER_LEFT");
            case ClanMailMessageType.Fire:
                return Localization.instance.Get("ALLIANCE_MSG_PLAYER_BE_KICKED");
            case ClanMailMessageType.JoinIn:
            case ClanMailMessageType.JoinInBeinvited:
                return Localization.instance.Get("ALLIANCE_MSG_PLAYER_JOINED");
            case ClanMailMessageType.RequistHelp:
                return Localization.instance.Get("ALLIANCE_MSG_NEED_REINFORCE");
            case ClanMailMessageType.Appoint:
                return Localization.instance.Get("ALLIANCE_MSG_SET_LEADER");
            default:
                break;
        }
        return string.Empty;
    }
}
