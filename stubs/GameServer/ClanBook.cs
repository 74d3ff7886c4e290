/*
 * Keeps each clan's members, leader, chat, events and troop requests in memory, with a map from
 * player id to clan so that Apply and Operate can look up the sender's clan first. Apply
 * dispatches on the message type and hands clan operations and donations to Operate and Donate,
 * which change the clan and add their answers to the caller's reply list. Messages for other
 * members go through Tell into a per-player mail list, which Deliver empties into that player's
 * next reply and Login drops. Count recomputes member counts and fame totals before clans are
 * listed, ranked or sent with their members.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;

/// <summary>
/// The clans the stand-in server keeps in memory: create, edit, join, invite, leave, fire,
/// appoint, chat, troop requests and donations, the list, the members, the details and the clan
/// rankings, answered as MailBoxManager and the clan views wait for them. What the other members
/// must hear waits in their mail until their next request; a login sends the player's clan anew.
/// </summary>
public class ClanBook
{
    private class Clan
    {
        public ClanInfoMacro Info;
        public List<PlayerVillage> Members = new List<PlayerVillage>();
        public PlayerVillage Manager;
        public List<ClanMessageChatMacro> Chat = new List<ClanMessageChatMacro>();
        public List<ClanMessageEventMacro> Events = new List<ClanMessageEventMacro>();
        //求援：求援的玩家 -> 捐了多少
        public Dictionary<long, DonateMacro> Requests = new Dictionary<long, DonateMacro>();
    }

    private const int PageSize = 20;

    private readonly Dictionary<long, Clan> _clans = new Dictionary<long, Clan>();
    private readonly Dictionary<long, Clan> _clanOfPlayer = new Dictionary<long, Clan>();
    //给不在线的玩家：玩家 -> 下次请求时带给他的消息
    private readonly Dictionary<long, List<AbstractNetMessage>> _mail = new Dictionary<long, List<AbstractNetMessage>>();
    //被邀请的玩家 -> 邀请
    private readonly Dictionary<long, List<InvitedMessageMacro>> _invitations = new Dictionary<long, List<InvitedMessageMacro>>();
    //上次求援的时间，Unix毫秒
    private readonly Dictionary<long, long> _helpTime = new Dictionary<long, long>();
    private readonly ICollection<PlayerVillage> _players;
    private long _nextClanId = 1;

    public ClanBook(ICollection<PlayerVillage> players)
    {
        _players = players;
    }

    /// <summary>
    /// The name of the player's clan, empty without one.
    /// </summary>
    public string ClanNameOf(long playerId)
    {
        Clan clan;
        return _clanOfPlayer.TryGetValue(playerId, out clan) ? clan.Info.ClanName : string.Empty;
    }

    /// <summary>
    /// The player's clan, its troop requests and his invitations, after his login; what waited in
    /// his mail is older than this and is dropped.
    /// </summary>
    public void Login(PlayerVillage player, List<AbstractNetMessage> reply)
    {
        _mail.Remove(player.PlayerId);
        Clan clan;
        if (_clanOfPlayer.TryGetValue(player.PlayerId, out clan))
        {
            reply.Add(SelfInfo(clan));
            reply.Add(new GcDonateState(HelpCdLeft(player), new List<DonateMacro>(clan.Requests.Values).ToArray(), new long[0]));
        }
        reply.Add(new GcInvitedMessageList(Invitations(player.PlayerId).ToArray()));
    }

    /// <summary>
    /// Hands the player what the others did since his last request.
    /// </summary>
    public void Deliver(PlayerVillage player, List<AbstractNetMessage> reply)
    {
        List<AbstractNetMessage> mail;
        if (_mail.TryGetValue(player.PlayerId, out mail))
        {
            _mail.Remove(player.PlayerId);
            reply.AddRange(mail);
        }
    }

    /// <summary>
    /// False when the message is not a clan message.
    /// </summary>
    public bool Apply(PlayerVillage player, AbstractNetMessage message, Func<long, PlayerVillage> findPlayer, List<AbstractNetMessage> reply)
    {
        Clan clan;
        _clanOfPlayer.TryGetValue(player.PlayerId, out clan);
        switch (message.Type)
        {
        case MessageType.CG_CREATE_CLAN:
            {
                ClanInfoMacro info = ((CgCreateClan)message).ClanInfo;
                if (info == null || clan != null)
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                    break;
                }
                info.ClanId = _nextClanId++;
                clan = new Clan { Info = info, Manager = player };
                _clans[info.ClanId] = clan;
                Join(clan, player);
                reply.Add(SelfInfo(clan));
            }
            break;
        case MessageType.CG_MODIFY_CLAN:
            {
                // 盟主改描述、图标、加入条件；名字不改
                ClanInfoMacro info = ((CgModifyClan)message).ClanInfo;
                if (info == null || clan == null || clan.Manager != player)
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                    break;
                }
                clan.Info.Description = info.Description;
                clan.Info.ClanIconType = info.ClanIconType;
                clan.Info.JoinCondation = info.JoinCondation;
                clan.Info.FameToJoin = info.FameToJoin;
                reply.Add(SelfInfo(clan));
                TellOthers(clan, player, SelfInfo(clan));
            }
            break;
        case MessageType.CG_INVITE_JOIN_CLAN:
            {
                PlayerVillage target = findPlayer(((CgInviteJoinClan)message).TargetPlayerId);
                if (clan == null || target == null || _clanOfPlayer.ContainsKey(target.PlayerId))
                {
                    reply.Add(new GcSimpleMessage(1, message.Type));
                    break;
                }
                List<InvitedMessageMacro> invitations = Invitations(target.PlayerId);
                invitations.RemoveAll(i => i.ClanId == clan.Info.ClanId);
                invitations.Add(new InvitedMessageMacro(player.PlayerId, player.NickName, player.Level, clan.Info.ClanId,
                    clan.Info.ClanName, clan.Info.ClanIconType, GameService.Now()));
                Tell(target, new GcInvitedMessageList(invitations.ToArray()));
            }
            break;
        case MessageType.CG_GET_INVITED_PLAYER_LIST:
            {
                // 可以邀请的：还没有联盟的其他玩家
                List<InvitedPlayerMacro> players = new List<InvitedPlayerMacro>();
                foreach (PlayerVillage other in _players)
                {
                    if (other != player && !_clanOfPlayer.ContainsKey(other.PlayerId))
                    {
                        players.Add(new InvitedPlayerMacro(other.PlayerId, other.NickName, other.Level, other.Fame, 0));
                    }
                }
                reply.Add(new GcInvitedPlayerListResult(players.ToArray()));
            }
            break;
        case MessageType.CG_DONATE:
            Donate(player, clan, (CgDonate)message, findPlayer, reply);
            break;
        case MessageType.CG_CLAN_OPERATION:
            Operate(player, (CgClanOperation)message, findPlayer, reply);
            break;
        case MessageType.CG_GET_CLAN_LIST:
            {
                string name = ((CgGetClanList)message).ClanName;
                List<ClanInfoMacro> list = new List<ClanInfoMacro>();
                foreach (Clan each in _clans.Values)
                {
                    if (string.IsNullOrEmpty(name) || each.Info.ClanName.Contains(name))
                    {
                        Count(each);
                        list.Add(each.Info);
                    }
                }
                reply.Add(new GcClanList(list.ToArray()));
            }
            break;
        case MessageType.CG_GET_CLAN_MEMBER_LIST:
            {
                CgGetClanMemberList msg = (CgGetClanMemberList)message;
                _clans.TryGetValue(msg.ClanId, out clan);
                reply.Add(new GcClanMemeberList(msg.IsSelf, clan == null ? new PlayerInfoMacro[0] : Members(clan)));
            }
            break;
        case MessageType.CG_GET_CLAN_DETAIL_INFO_BY_PLAYER_ID:
            _clanOfPlayer.TryGetValue(((CgGetClanDetailInfoByPlayerId)message).PlayerId, out clan);
            reply.Add(Details(clan));
            break;
        case MessageType.CG_GET_CLAN_DETAIL_INFO_BY_CLAN_ID:
            _clans.TryGetValue(((CgGetClanDetailInfoByClanId)message).ClanId, out clan);
            reply.Add(Details(clan));
            break;
        case MessageType.CG_GET_ALLIANCE_RANKINGS:
            {
                // 按成员功勋总和排
                List<Clan> ranked = new List<Clan>(_clans.Values);
                ranked.ForEach(Count);
                ranked.Sort((a, b) => a.Info.TotalFame != b.Info.TotalFame ? b.Info.TotalFame.CompareTo(a.Info.TotalFame) : a.Info.ClanId.CompareTo(b.Info.ClanId));
                int page = LiveOpsBook.Page(((CgGetAllianceRankings)message).PageNum, clan == null ? -1 : ranked.IndexOf(clan), ranked.Count);
                List<AllianceRankingsMacro> rankings = new List<AllianceRankingsMacro>();
                AllianceRankingsMacro self = null;
                for (int i = 0; i < ranked.Count; i++)
                {
                    ClanInfoMacro info = ranked[i].Info;
                    AllianceRankingsMacro ranking = new AllianceRankingsMacro(info.ClanId, i + 1, i + 1, info.ClanName, info.ClanIconType,
                        info.TotalFame, info.PlayerCount);
                    if (i / PageSize + 1 == page)
                    {
                        rankings.Add(ranking);
                    }
                    if (ranked[i] == clan)
                    {
                        self = ranking;
                    }
                }
                reply.Add(new GcAllianceRankings(LiveOpsBook.Pages(ranked.Count), rankings.ToArray(), self));
            }
            break;
        default:
            return false;
        }
        return true;
    }

    private void Operate(PlayerVillage player, CgClanOperation msg, Func<long, PlayerVillage> findPlayer, List<AbstractNetMessage> reply)
    {
        Clan clan;
        _clanOfPlayer.TryGetValue(player.PlayerId, out clan);
        ClanMailMessageType operation = (ClanMailMessageType)msg.OpertionType;
        bool done = false;
        switch (operation)
        {
        case ClanMailMessageType.JoinIn:
        case ClanMailMessageType.JoinInBeinvited:
            {
                // 自由加入，或功勋够，或有这个联盟的邀请
                Clan target;
                if (clan != null || !_clans.TryGetValue(msg.AllianceId, out target))
                {
                    break;
                }
                ClanManager.JoinInCondation condition = (ClanManager.JoinInCondation)target.Info.JoinCondation;
                List<InvitedMessageMacro> invitations = Invitations(player.PlayerId);
                done = operation == ClanMailMessageType.JoinInBeinvited
                    ? invitations.Exists(i => i.ClanId == target.Info.ClanId)
                    : condition == ClanManager.JoinInCondation.free || (condition == ClanManager.JoinInCondation.fame && player.Fame >= target.Info.FameToJoin);
                if (done)
                {
                    invitations.Clear();
                    reply.Add(new GcInvitedMessageList(new InvitedMessageMacro[0]));
                    Join(target, player);
                }
            }
            break;
        case ClanMailMessageType.Leave:
            if (clan != null)
            {
                Leave(clan, player, ClanMailMessageType.Leave, player);
                done = true;
            }
            break;
        case ClanMailMessageType.Fire:
        case ClanMailMessageType.Appoint:
            {
                PlayerVillage member = findPlayer(msg.OperatedId);
                done = clan != null && clan.Manager == player && member != null && member != player && clan.Members.Contains(member);
                if (done && operation == ClanMailMessageType.Fire)
                {
                    Leave(clan, member, operation, player);
                    // 被踢的人：没有联盟了
                    Tell(member, new GcSelfClanInfo(null, new PlayerInfoMacro[0], new ClanMessageChatMacro[0], new ClanMessageEventMacro[0]));
                }
                else if (done)
                {
                    clan.Manager = member;
                    AddEvent(clan, player, operation, member);
                    TellOthers(clan, player, SelfInfo(clan));
                }
            }
            break;
        case ClanMailMessageType.RequistHelp:
            done = clan != null && RequestHelp(clan, player, reply);
            break;
        default:
            // 聊天
            if (clan != null && !string.IsNullOrEmpty(msg.ChatText))
            {
                ClanMessageChatMacro chat = new ClanMessageChatMacro(player.PlayerId, player.NickName, player.Level, 0,
                    msg.ChatText, GameService.Now());
                clan.Chat.Add(chat);
                GcClanMessage said = new GcClanMessage(new ClanMessageChatMacro[] { chat }, new ClanMessageEventMacro[0]);
                reply.Add(said);
                TellOthers(clan, player, said);
            }
            done = clan != null;
            break;
        }
        reply.Add(new GcClanOperationResult((byte)(done ? 1 : 0), msg.OpertionType));
        _clanOfPlayer.TryGetValue(player.PlayerId, out clan);
        if (done && clan != null && operation != ClanMailMessageType.RequistHelp)
        {
            reply.Add(SelfInfo(clan));
        }
    }

    /// <summary>
    /// Asks the clan for troops up to the free room of the player's alliance center, once a
    /// cool-down; every member hears of it.
    /// </summary>
    private bool RequestHelp(Clan clan, PlayerVillage player, List<AbstractNetMessage> reply)
    {
        RecordBuildingInfoMacro center = player.Buildings.Find(b => b.BuildingType == (byte)BuildingType.AllianceCenter);
        if (center == null || center.Level <= 0 || HelpCdLeft(player) > 0)
        {
            return false;
        }
        int room = GameService.Tables().AllianceCenterPropertyData.GetPropertyByKeyName(center.Level).TroopCapacity;
        foreach (AllianceTroopMacro troop in player.AllianceTroop)
        {
            room -= Space(troop.Type) * troop.Num;
        }
        if (room <= 0)
        {
            return false;
        }
        long now = GameService.Now();
        _helpTime[player.PlayerId] = now;
        DonateMacro request = new DonateMacro(player.PlayerId, player.NickName, player.Level, 0, now, 0, room);
        clan.Requests[player.PlayerId] = request;
        AddEvent(clan, player, ClanMailMessageType.RequistHelp, null);
        GcClanMessage asked = new GcClanMessage(new ClanMessageChatMacro[0], new[] { clan.Events[clan.Events.Count - 1] });
        reply.Add(asked);
        TellOthers(clan, player, asked);
        foreach (PlayerVillage member in clan.Members)
        {
            GcDonateState state = new GcDonateState(HelpCdLeft(member), new DonateMacro[] { request }, new long[0]);
            if (member == player)
            {
                reply.Add(state);
            }
            else
            {
                Tell(member, state);
            }
        }
        return true;
    }

    /// <summary>
    /// Troops from the player's camps to a clan mate's request: they leave the giver's camps and
    /// wait in the other's alliance center.
    /// </summary>
    private void Donate(PlayerVillage player, Clan clan, CgDonate msg, Func<long, PlayerVillage> findPlayer, List<AbstractNetMessage> reply)
    {
        PlayerVillage target = findPlayer(msg.TargetPlayerId);
        DonateMacro request = null;
        int space = 0;
        foreach (KeyValuePair<int, int> troop in msg.TroopTypeList ?? new Dictionary<int, int>())
        {
            space += Space(troop.Key) * troop.Value;
        }
        bool done = clan != null && target != null && target != player && clan.Requests.TryGetValue(target.PlayerId, out request)
            && request.CurrentDonateCount + space <= request.MaxDonateCount && TakeTroops(player, msg.TroopTypeList, true);
        if (!done)
        {
            reply.Add(new GcDonateResult(false, player.TroopProduced, GameService.Now(), msg.TroopTypeList));
            return;
        }
        TakeTroops(player, msg.TroopTypeList, false);
        List<AllianceTroopMacro> given = new List<AllianceTroopMacro>();
        List<AllianceTroopMacro> held = new List<AllianceTroopMacro>(target.AllianceTroop);
        foreach (KeyValuePair<int, int> troop in msg.TroopTypeList)
        {
            RecordTroopInfoMacro info = Array.Find(player.TroopTechnology.TroopInfoList, t => t.TroopType == troop.Key);
            byte level = info == null ? (byte)1 : info.TroopLevel;
            given.Add(new AllianceTroopMacro((byte)troop.Key, troop.Value, level));
            AllianceTroopMacro same = held.Find(t => t.Type == troop.Key && t.Level == level);
            if (same != null)
            {
                same.Num += troop.Value;
            }
            else
            {
                held.Add(new AllianceTroopMacro((byte)troop.Key, troop.Value, level));
            }
        }
        target.AllianceTroop = held.ToArray();
        request.CurrentDonateCount += space;
        bool full = request.CurrentDonateCount >= request.MaxDonateCount;
        if (full)
        {
            clan.Requests.Remove(target.PlayerId);
        }
        long now = GameService.Now();
        reply.Add(new GcDonateResult(true, player.TroopProduced, now, msg.TroopTypeList));
        Tell(target, new GcBeDonated(player.PlayerId, player.NickName, given.ToArray(), now));
        foreach (PlayerVillage member in clan.Members)
        {
            GcDonateState state = new GcDonateState(HelpCdLeft(member), full ? new DonateMacro[0] : new DonateMacro[] { request },
                full ? new long[] { target.PlayerId } : new long[0]);
            if (member == player)
            {
                reply.Add(state);
            }
            else
            {
                Tell(member, state);
            }
        }
    }

    /// <summary>
    /// Takes the troops from the player's camps, or with check only tells whether they are there.
    /// </summary>
    private static bool TakeTroops(PlayerVillage player, Dictionary<int, int> troops, bool check)
    {
        foreach (KeyValuePair<int, int> troop in troops)
        {
            int left = troop.Value;
            foreach (RecordTroopProducedMacro camp in player.TroopProduced)
            {
                for (int i = 0; i < camp.TroopTypeList.Length && left > 0; i++)
                {
                    if (camp.TroopTypeList[i].Value == troop.Key)
                    {
                        int taken = Math.Min(left, camp.TroopNumList[i].Value);
                        left -= taken;
                        if (!check)
                        {
                            camp.TroopNumList[i].Value -= taken;
                        }
                    }
                }
            }
            if (left > 0)
            {
                return false;
            }
        }
        return true;
    }

    private static int Space(int troopType)
    {
        return GameService.Tables().AllTroopSettingsPropertyData.GetPropertyByKeyName((TroopName)troopType).HousingSpace;
    }

    private int HelpCdLeft(PlayerVillage player)
    {
        long asked;
        if (!_helpTime.TryGetValue(player.PlayerId, out asked))
        {
            return 0;
        }
        return (int)Math.Max(0, (asked + ClanManager.TIME_REQUEST_HELP_CD * 1000L - GameService.Now()) / 1000);
    }

    private List<InvitedMessageMacro> Invitations(long playerId)
    {
        List<InvitedMessageMacro> invitations;
        if (!_invitations.TryGetValue(playerId, out invitations))
        {
            invitations = new List<InvitedMessageMacro>();
            _invitations[playerId] = invitations;
        }
        return invitations;
    }

    private void Tell(PlayerVillage player, AbstractNetMessage message)
    {
        List<AbstractNetMessage> mail;
        if (!_mail.TryGetValue(player.PlayerId, out mail))
        {
            mail = new List<AbstractNetMessage>();
            _mail[player.PlayerId] = mail;
        }
        mail.Add(message);
    }

    private void TellOthers(Clan clan, PlayerVillage player, AbstractNetMessage message)
    {
        foreach (PlayerVillage member in clan.Members)
        {
            if (member != player)
            {
                Tell(member, message);
            }
        }
    }

    /// <summary>
    /// Keeps the event with the clan; the members hear of it with the clan they are sent next.
    /// </summary>
    private void AddEvent(Clan clan, PlayerVillage source, ClanMailMessageType operation, PlayerVillage target)
    {
        clan.Events.Add(new ClanMessageEventMacro(source.PlayerId, source.NickName, source.Level, 0, (byte)operation, 0, 0,
            GameService.Now(), target == null ? -1 : target.PlayerId, target == null ? string.Empty : target.NickName, null));
    }

    private void Join(Clan clan, PlayerVillage player)
    {
        clan.Members.Add(player);
        _clanOfPlayer[player.PlayerId] = clan;
        Count(clan);
        AddEvent(clan, player, ClanMailMessageType.JoinIn, null);
        TellOthers(clan, player, SelfInfo(clan));
    }

    private void Leave(Clan clan, PlayerVillage player, ClanMailMessageType operation, PlayerVillage source)
    {
        clan.Members.Remove(player);
        clan.Requests.Remove(player.PlayerId);
        _clanOfPlayer.Remove(player.PlayerId);
        Count(clan);
        if (clan.Members.Count == 0)
        {
            _clans.Remove(clan.Info.ClanId);
            return;
        }
        if (clan.Manager == player)
        {
            clan.Manager = clan.Members[0];
        }
        AddEvent(clan, source, operation, operation == ClanMailMessageType.Fire ? player : null);
        TellOthers(clan, source, SelfInfo(clan));
    }

    private static void Count(Clan clan)
    {
        clan.Info.PlayerCount = clan.Members.Count;
        clan.Info.TotalFame = 0;
        clan.Members.ForEach(m => clan.Info.TotalFame += m.Fame);
    }

    private PlayerInfoMacro[] Members(Clan clan)
    {
        Count(clan);
        return clan.Members.ConvertAll(m => new PlayerInfoMacro(m.PlayerId, m.NickName, m.Level, m.Fame,
            (byte)(m == clan.Manager ? 1 : 0), 0, 0, 0f, 0, 0)).ToArray();
    }

    private GcSelfClanInfo SelfInfo(Clan clan)
    {
        return new GcSelfClanInfo(clan.Info, Members(clan), clan.Chat.ToArray(), clan.Events.ToArray());
    }

    private GcClanDetailInfo Details(Clan clan)
    {
        return clan == null ? new GcClanDetailInfo(false, null, new PlayerInfoMacro[0]) : new GcClanDetailInfo(true, clan.Info, Members(clan));
    }
}
