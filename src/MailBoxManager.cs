/*
 * Keeps the player's clan state in step with the server. The request methods send clan operations
 * and set a pending-join flag that later replies clear. OnReceivedMsg casts each incoming message
 * by its type number and updates ClanManager, ClanEventBox, InvitedMessageList and the tab badge
 * counts, then raises UI events through UIClanMsg. The pending-join flag also decides whether a
 * newly received own clan counts as joined or as created.
 */
using System.Collections.Generic;
using Message;

/// <summary>
/// 联盟邮箱: receives every clan message (301-399, and the simple replies to clan requests),
/// applies it to the player's ClanManager and mail box, tells the clan views, then hands it on to the
/// network hub like any other message, so RankManager and the clan panels see it too.
/// </summary>
public class MailBoxManager
{
    /// <summary>
    /// Created lazily by Instance; the second null check inside the lock keeps two threads from
    /// each making an instance.
    /// </summary>
    private static MailBoxManager _instance;
    private static readonly object Lock = new object();

    //联盟事件及聊天消息
    public readonly MailBoxBase ClanEventBox = new MailBoxBase();
    //收到的联盟邀请
    public List<InvitedMessageMacro> InvitedMessageList = new List<InvitedMessageMacro>();

    private MailBoxManager() { }

    public static MailBoxManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new MailBoxManager();
                    }
                }
            }
            return _instance;
        }
    }

    /// <summary>
    /// Read through Level.Instance on every use, so each call needs a loaded level with a player
    /// role; nothing is cached here.
    /// </summary>
    private static ClanManager Clan
    {
        get { return Level.Instance.PlayerRole.ClanManager; }
    }

    #region 发送
    /// <summary>
    /// 请求加入联盟; beInvited tells the server the player answers an invitation.
    /// </summary>
    public void RequistJoinClan(long clanId, bool beInvited)
    {
        // When ClanManager refuses, the method returns without sending and without setting the
        // pending flag.
        if (!Clan.CanRequistJoinInClan())
        {
            return;
        }
        // Set before sending so that no reply can arrive first. It is cleared by the operation
        // result for either join type, or by a failed simple reply to the clan operation message,
        // and while it is set a newly received own clan counts as joined.
        Clan.IsRequistingJoinInNow = true;
        ClanMailMessageType operation = beInvited ? ClanMailMessageType.JoinInBeinvited : ClanMailMessageType.JoinIn;
        NetMessageCenter.Instance.SendMessageImmediately(new CgClanOperation(MapDataCollection.PlayerId, clanId, (byte)operation, string.Empty, 0));
    }

    /// <summary>
    /// 请求援助 (捐兵)
    /// </summary>
    public void RequistDonate()
    {
        // Sent with the current ClanId, so the request goes to the clan the player is in.
        NetMessageCenter.Instance.SendMessageImmediately(new CgClanOperation(MapDataCollection.PlayerId, Clan.ClanId, (byte)ClanMailMessageType.RequistHelp, string.Empty, 0));
    }

    /// <summary>
    /// 邀请玩家加入自己的联盟
    /// </summary>
    public void InviteJoinClan(long targetPlayerId)
    {
        NetMessageCenter.Instance.SendMessageImmediately(new CgInviteJoinClan(MapDataCollection.PlayerId, targetPlayerId));
    }
    #endregion

    #region 接收
    public void OnReceivedMsg(short type, IInGameMessage msg)
    {
        // This message leaves through an early return, so the forwarding at the end of the method
        // is skipped for it.
        if (type == 121)
        {
            // 联盟请求的简单回复; MsgRetransmission already forwards it to the network hub
            OnSimpleMessage((GcSimpleMessage)msg);
            return;
        }

        // Every other type, including numbers this switch does not handle, falls through to the
        // forwarding after the switch.
        switch (type)
        {
            case 302:
                OnOperationResult((GcClanOperationResult)msg);
                break;
            case 303:
                {
                    // Either array may be null, and AddMessages skips a null one.
                    GcClanMessage clanMessage = (GcClanMessage)msg;
                    AddMessages(clanMessage.ChatMessage, clanMessage.EventMessage);
                }
                break;
            case 305:
                Clan.RefreshDonateInfo((GcDonateState)msg);
                break;
            case 307:
                {
                    GcDonateResult donateResult = (GcDonateResult)msg;
                    // Only a successful donation that carries a troop list reaches the quest
                    // system.
                    if (donateResult.Result && donateResult.TroopList != null)
                    {
                        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.Assist, donateResult.TroopList));
                    }
                }
                break;
            case 314:
                {
                    GcClanMemeberList memberList = (GcClanMemeberList)msg;
                    // Member lists of other clans are not stored; they are only forwarded below.
                    if (memberList.IsSelf)
                    {
                        Clan.RefreshMembers(memberList.PlayerList);
                    }
                }
                break;
            case 319:
                {
                    // 被援助: the troops join the alliance center at once
                    GcBeDonated beDonated = (GcBeDonated)msg;
                    // Donated troops are added one at a time, and a null list adds nothing.
                    if (beDonated.TroopTypeList != null)
                    {
                        foreach (AllianceTroopMacro troop in beDonated.TroopTypeList)
                        {
                            Clan.AddSoldierByMail(troop);
                        }
                    }
                }
                break;
            case 321:
                {
                    GcClanMemberInfoUpdated updated = (GcClanMemberInfoUpdated)msg;
                    if (updated.PlayerList != null)
                    {
                        foreach (PlayerInfoMacro info in updated.PlayerList)
                        {
                            Clan.UpdateMemberInfo(info);
                        }
                    }
                }
                break;
            case 322:
                OnSelfClanInfo((GcSelfClanInfo)msg);
                break;
            case 323:
                {
                    GcInvitedMessageList invited = (GcInvitedMessageList)msg;
                    // The whole list is replaced by a copy, and the badge rises only by the growth
                    // in count. For example, 2 invitations before and 5 now adds 3 to the badge,
                    // while 5 before and 1 now adds nothing.
                    int oldCount = InvitedMessageList.Count;
                    InvitedMessageList = invited.MessageList == null ? new List<InvitedMessageMacro>() : new List<InvitedMessageMacro>(invited.MessageList);
                    if (InvitedMessageList.Count > oldCount)
                    {
                        ViewMsgCenter.AddCountToType(ViewMsgCenter.StateType.Invite, InvitedMessageList.Count - oldCount);
                    }
                }
                break;
            case 328:
                {
                    GcClanDetailInfo detail = (GcClanDetailInfo)msg;
                    // The detail view opens only on success, and only for a clan other than the
                    // player's own.
                    if (detail.Result && detail.ClanInfo != null && detail.ClanInfo.ClanId != Clan.ClanId)
                    {
                        UIClanMsg.SendViewClanDetail(detail.ClanInfo);
                    }
                }
                break;
        }

        // 转发给其他监听者 (排行榜, 联盟界面)
        MsgCenter.NetworkCenter.SendMsg(new MsgNetwork(6, msg));
    }

    /// <summary>
    /// A failed clan operation (301) ends a pending join request.
    /// </summary>
    private void OnSimpleMessage(GcSimpleMessage simpleMsg)
    {
        if (simpleMsg.CgMessageId == 301 && simpleMsg.Erroecode != 0 && Clan.IsRequistingJoinInNow)
        {
            Clan.IsRequistingJoinInNow = false;
            UIClanMsg.SendUIClanMsg(MsgUIClanDefine.OperationResult, new UIClanMsg.OperationResult { Operation = ClanMailMessageType.JoinIn, Result = false });
        }
    }

    /// <summary>
    /// Result 1 is success. A finished join or leave changes the clan state; the views then get
    /// the operation result.
    /// </summary>
    private void OnOperationResult(GcClanOperationResult result)
    {
        ClanMailMessageType operation = (ClanMailMessageType)result.OpertionType;
        // Any result value other than 1 counts as a failure.
        bool success = result.Result == 1;
        switch (operation)
        {
            case ClanMailMessageType.JoinIn:
            case ClanMailMessageType.JoinInBeinvited:
                // Cleared whatever the result, so a refused join can be requested again.
                Clan.IsRequistingJoinInNow = false;
                break;
            case ClanMailMessageType.Leave:
                if (success)
                {
                    // The clan is reset before the views get the result, so any view that reads
                    // ClanManager then finds it cleared.
                    LeaveClan();
                }
                break;
        }

        UIClanMsg.SendUIClanMsg(MsgUIClanDefine.OperationResult, new UIClanMsg.OperationResult { Operation = operation, Result = success });
        if (operation == ClanMailMessageType.Leave && success)
        {
            //应在联盟变化回调之后
            UIClanMsg.SendUIClanMsg(MsgUIClanDefine.LeaveClan);
        }
    }

    /// <summary>
    /// The player's own clan, sent after login and after every join, creation or change. A clan
    /// that appears without a pending join request was just created by the player.
    /// </summary>
    private void OnSelfClanInfo(GcSelfClanInfo info)
    {
        // Read before UpdateClanInfo runs, because the created and alliance-center checks below
        // need the state from before the update.
        bool hadClan = Clan.HasClan();
        // A missing clan, or a ClanId of zero or less, means the player has no clan.
        bool hasClan = info.ClanInfo != null && info.ClanInfo.ClanId > 0;
        if (!hasClan)
        {
            // If a clan existed before and the server now sends none, local clan state is reset
            // and the views are told. If there was no clan before or after, nothing happens.
            if (hadClan)
            {
                LeaveClan();
                UIClanMsg.SendUIClanMsg(MsgUIClanDefine.LeaveClan);
            }
            return;
        }

        // With no clan before and no pending join, created is true. With no clan before and a
        // pending join, it is false, so the views see a join and not a creation.
        bool created = !hadClan && !Clan.IsRequistingJoinInNow;
        Clan.UpdateClanInfo(info.ClanInfo, true);
        Clan.RefreshMembers(info.PlayerList);
        // The alliance center is switched only when the player goes from no clan to a clan, not
        // when the same clan is updated later.
        if (!hadClan && Level.Instance.PlayerRole.AllianceCenter != null)
        {
            Level.Instance.PlayerRole.AllianceCenter.ChangeAlliance();
        }
        AddMessages(info.ChatMessage, info.EventMessage);
        if (created)
        {
            UIClanMsg.SendUIClanMsg(MsgUIClanDefine.CreateClan);
        }
    }

    private void LeaveClan()
    {
        // Clears ClanManager first, then the stored chat and events, and then lets the alliance
        // center react to the change.
        Clan.Reset();
        ClanEventBox.Clean();
        if (Level.Instance.PlayerRole.AllianceCenter != null)
        {
            Level.Instance.PlayerRole.AllianceCenter.ChangeAlliance();
        }
    }

    /// <summary>
    /// New chat and events go into the mail box; those newer than the last seen time raise the
    /// badge of their tab.
    /// </summary>
    private void AddMessages(ClanMessageChatMacro[] chats, ClanMessageEventMacro[] events)
    {
        int newChats = 0;
        int newEvents = 0;
        if (chats != null)
        {
            foreach (ClanMessageChatMacro chat in chats)
            {
                // Only entries that AddChat accepts count toward the chat badge.
                if (ClanEventBox.AddChat(chat))
                {
                    newChats++;
                }
            }
            // Sorted and clipped once after the whole batch, and only when a chat array came.
            ClanEventBox.SortAndClipChat();
        }
        if (events != null)
        {
            foreach (ClanMessageEventMacro clanEvent in events)
            {
                if (ClanEventBox.AddEvent(clanEvent))
                {
                    newEvents++;
                }
            }
            ClanEventBox.SortAndClipEvent();
        }

        if (newChats > 0)
        {
            ViewMsgCenter.AddCountToType(ViewMsgCenter.StateType.ClanChat, newChats);
        }
        if (newEvents > 0)
        {
            ViewMsgCenter.AddCountToType(ViewMsgCenter.StateType.ClanEvent, newEvents);
        }
        // The views are told whenever either array came, even when nothing in it was new.
        if (chats != null || events != null)
        {
            UIClanMsg.SendUIClanMsg(MsgUIClanDefine.ClanMsgRefreshed);
        }
    }
    #endregion
}
