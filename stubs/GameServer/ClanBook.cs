using System;
using System.Collections.Generic;
using Message;

/// <summary>
/// The clans the stand-in server keeps in memory: create, join, leave, fire, appoint, the list,
/// the members and the details, answered as MailBoxManager and the clan views wait for them.
/// </summary>
public class ClanBook
{
    private class Clan
    {
        public ClanInfoMacro Info;
        public List<PlayerVillage> Members = new List<PlayerVillage>();
        public PlayerVillage Manager;
        public List<ClanMessageChatMacro> Chat = new List<ClanMessageChatMacro>();
    }

    private readonly Dictionary<long, Clan> _clans = new Dictionary<long, Clan>();
    private readonly Dictionary<long, Clan> _clanOfPlayer = new Dictionary<long, Clan>();
    private long _nextClanId = 1;

    /// <summary>
    /// False when the message is not a clan message.
    /// </summary>
    public bool Apply(PlayerVillage player, AbstractNetMessage message, Func<long, PlayerVillage> findPlayer, List<AbstractNetMessage> reply)
    {
        Clan clan;
        switch (message.Type)
        {
        case MessageType.CG_CREATE_CLAN:
            {
                ClanInfoMacro info = ((CgCreateClan)message).ClanInfo;
                if (info == null || _clanOfPlayer.ContainsKey(player.PlayerId))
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
        default:
            return false;
        }
        return true;
    }

    private void Operate(PlayerVillage player, CgClanOperation msg, Func<long, PlayerVillage> findPlayer, List<AbstractNetMessage> reply)
    {
        Clan clan;
        _clanOfPlayer.TryGetValue(player.PlayerId, out clan);
        bool done = false;
        switch ((ClanMailMessageType)msg.OpertionType)
        {
        case ClanMailMessageType.JoinIn:
        case ClanMailMessageType.JoinInBeinvited:
            if (clan == null && _clans.TryGetValue(msg.AllianceId, out clan))
            {
                Join(clan, player);
                done = true;
            }
            break;
        case ClanMailMessageType.Leave:
            if (clan != null)
            {
                Leave(clan, player);
                done = true;
            }
            break;
        case ClanMailMessageType.Fire:
        case ClanMailMessageType.Appoint:
            {
                PlayerVillage member = findPlayer(msg.OperatedId);
                done = clan != null && clan.Manager == player && member != null && clan.Members.Contains(member);
                if (done && (ClanMailMessageType)msg.OpertionType == ClanMailMessageType.Fire)
                {
                    Leave(clan, member);
                }
                else if (done)
                {
                    clan.Manager = member;
                }
            }
            break;
        default:
            // 聊天、请求援助
            if (clan != null && !string.IsNullOrEmpty(msg.ChatText))
            {
                ClanMessageChatMacro chat = new ClanMessageChatMacro(player.PlayerId, player.NickName, player.Level, 0,
                    msg.ChatText, GameService.Now());
                clan.Chat.Add(chat);
                reply.Add(new GcClanMessage(new ClanMessageChatMacro[] { chat }, new ClanMessageEventMacro[0]));
            }
            done = clan != null;
            break;
        }
        reply.Add(new GcClanOperationResult((byte)(done ? 1 : 0), msg.OpertionType));
        _clanOfPlayer.TryGetValue(player.PlayerId, out clan);
        if (done && clan != null)
        {
            reply.Add(SelfInfo(clan));
        }
    }

    private void Join(Clan clan, PlayerVillage player)
    {
        clan.Members.Add(player);
        _clanOfPlayer[player.PlayerId] = clan;
        clan.Info.PlayerCount = clan.Members.Count;
    }

    private void Leave(Clan clan, PlayerVillage player)
    {
        clan.Members.Remove(player);
        _clanOfPlayer.Remove(player.PlayerId);
        clan.Info.PlayerCount = clan.Members.Count;
        if (clan.Members.Count == 0)
        {
            _clans.Remove(clan.Info.ClanId);
        }
        else if (clan.Manager == player)
        {
            clan.Manager = clan.Members[0];
        }
    }

    private PlayerInfoMacro[] Members(Clan clan)
    {
        return clan.Members.ConvertAll(m => new PlayerInfoMacro(m.PlayerId, m.NickName, m.Level, m.Fame,
            (byte)(m == clan.Manager ? 1 : 0), 0, 0, 0f, 0, 0)).ToArray();
    }

    private GcSelfClanInfo SelfInfo(Clan clan)
    {
        return new GcSelfClanInfo(clan.Info, Members(clan), clan.Chat.ToArray(), new ClanMessageEventMacro[0]);
    }

    private GcClanDetailInfo Details(Clan clan)
    {
        return clan == null ? new GcClanDetailInfo(false, null, new PlayerInfoMacro[0]) : new GcClanDetailInfo(true, clan.Info, Members(clan));
    }
}
