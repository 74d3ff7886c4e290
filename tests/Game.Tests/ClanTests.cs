using System.Collections.Generic;
using Message;
using UnityEngine;
using Xunit;

public class ClanTests
{
    // Each test starts from no objects, as a new start of the player does.
    public ClanTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// The clan made with the create form has the player as its manager and only member, and the
    /// next start finds it so.
    /// </summary>
    [Fact]
    public void ClanCreatedFromTheFormMakesThePlayerItsManager()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClanManager clan = CreateClan();

            Assert.Equal("Night Watch", clan.ClanName);
            Assert.True(clan.ClanId > 0);
            Assert.True(clan.IsPlayerBeManager());
            Assert.Equal(MapDataCollection.PlayerId, Assert.Single(clan.Members).Uid);
            Assert.Equal((int)ClanManager.JoinInCondation.free % (int)ClanManager.JoinInCondation.closed + 1, clan.clanInfoData.JoinCondation);
            // the next start finds the clan and its manager
            GcSelfClanInfo kept = (GcSelfClanInfo)TestGame.Relogin(server).Find(m => m is GcSelfClanInfo);
            Assert.Equal(clan.ClanId, kept.ClanInfo.ClanId);
            Assert.Equal(1, Assert.Single(kept.PlayerList).IsManager);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A second player joins the clan: the manager's client hears of it with its next request, with
    /// the join's event, and the mate's chat line; the rankings name the clan, and after a rival's
    /// arena win they order the clans by their members' fame and show his win rate.
    /// </summary>
    [Fact]
    public void AMateWhoJoinsAndChatsIsHeardByTheManager()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClanManager clan = CreateClan();
            GcLoginResult mate = Neighbour(server);
            server.Game.Process(mate.SessionId, new List<AbstractNetMessage> {
                new CgClanOperation(mate.PlayerId, clan.ClanId, (byte)ClanMailMessageType.JoinIn, string.Empty, 0),
                new CgClanOperation(mate.PlayerId, clan.ClanId, 0, "Hello", 0) });

            PlayerNetStateManager.ForceRefreshByHeartbeat();
            MailBoxBase box = MailBoxManager.Instance.ClanEventBox;
            TestGame.RunFramesUntil(() => clan.Members.Count == 2 && box.ChatList.Exists(c => c.ChatText == "Hello"));
            Assert.Contains(box.EventList, e => e.SourcePlayerId == mate.PlayerId && e.OpertionType == (byte)ClanMailMessageType.JoinIn);
            Assert.True(clan.IsPlayerBeManager());

            RankManager.Instance.SendQueryRankPlayer(true);
            RankManager.Instance.SendQueryRankClan(true);
            RankManager.Instance.SendQueryRankActivity(true);
            TestGame.RunFramesUntil(() => RankManager.Instance.PlayerRankings.Count == 2 && RankManager.Instance.ClanRankings.Count == 1
                && RankManager.Instance.ActivityPlayerRankings.Count == 2);
            // the activity ranking and the arena season were announced at login
            Assert.True(RankManager.Instance.HasDynamicRank);
            Assert.False(RankManager.IsChallengeEnd);
            Assert.All(RankManager.Instance.PlayerRankings, r => Assert.Equal("Night Watch", r.AllianceName));
            Assert.Equal(1, RankManager.Instance.GetRankPageByType(RankManager.RankType.RankTypePlayer).MaxPage);
            Assert.Equal(2, RankManager.Instance.ClanRankings[0].PlayerCount);
            Assert.Equal(1, RankManager.Instance.MyClanRank.Ranking);

            // A rival's clan, then his arena win on the player: the rank board's clan tab puts the
            // rival's clan first by its members' fame, and his row shows his win rate.
            GcLoginResult rival = (GcLoginResult)server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, "R", "Rival", string.Empty, 0) })[0];
            Send(server, rival, new CgCreateClan(rival.PlayerId, new ClanInfoMacro(0, "Riders", 1, 0, 0, 0, 0, 0, 0, string.Empty)));
            GcChallengeTargetInfo target = (GcChallengeTargetInfo)Send(server, rival, new CgGmChallengeById(rival.PlayerId, MapDataCollection.PlayerId))[0];
            Send(server, rival, new CgReportChallenge(rival.PlayerId, MapDataCollection.PlayerId, target.BattleId,
                new ChallengeReportMacro(true, 1f, null, null, false, 0, 0), null, 180));
            ViewRank rank = (ViewRank)UIManager.Instance.GetViewByType(typeof(ViewRank));
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnRank"));
            ItemRankPlayer row = null;
            TestGame.RunFramesUntil(() => (row = (ItemRankPlayer)rank.PanelRankPlayer.GetItemButtons.Find(r => ((ItemRankPlayer)r).PlayerName.text == "Rival")) != null);
            Assert.EndsWith(":100.0%", row.LabelWinRato.text);
            UICamera.Click(rank.TabRankClan.gameObject);
            TestGame.RunFramesUntil(() => rank.PanelRankClan.GetItemButtons.FindAll(r => r.gameObject.activeSelf).Count == 2);
            Assert.Equal("Riders", ((ItemRankClan)rank.PanelRankClan.GetItemButtons[0]).ClanName.text);
            Assert.Equal(2, RankManager.Instance.MyClanRank.Ranking);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// What the server refuses and what it hands on: no join to an invite-only clan without an
    /// invitation; an invitation reaches the player and lets him in; only the manager fires; the
    /// fired mate is told he has no clan; the edit reaches the mates; a troop request needs an
    /// alliance centre and the troops given move from the giver's camps to it.
    /// </summary>
    [Fact]
    public void JoinsInvitationsFiringEditsAndDonationsFollowTheRules()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClanManager clan = CreateClan();
            PlayerVillage leader = TestGame.PlayerRecord(server);
            GcLoginResult mate = Neighbour(server);
            ClanInfoMacro edited = new ClanInfoMacro(clan.ClanId, clan.ClanName, 2, 1, (int)ClanManager.JoinInCondation.invite, 0, 0, 0, 0, "South");
            NetMessageCenter.Instance.SendMessageImmediately(new CgModifyClan(leader.PlayerId, edited));
            TestGame.RunFramesUntil(() => clan.clanInfoData.Description == "South");

            List<AbstractNetMessage> refused = Send(server, mate, new CgClanOperation(mate.PlayerId, clan.ClanId, (byte)ClanMailMessageType.JoinIn, string.Empty, 0));
            Assert.Equal(0, ((GcClanOperationResult)refused.Find(m => m is GcClanOperationResult)).Result);
            MailBoxManager.Instance.InviteJoinClan(mate.PlayerId);
            TestGame.RunFramesUntil(() => NetMessageCenter.Instance.IsAllMsgReceived());
            List<AbstractNetMessage> invited = Send(server, mate, new CgHeartbeat());
            Assert.Equal(clan.ClanId, Assert.Single(((GcInvitedMessageList)invited.Find(m => m is GcInvitedMessageList)).MessageList).ClanId);
            List<AbstractNetMessage> joined = Send(server, mate, new CgClanOperation(mate.PlayerId, clan.ClanId, (byte)ClanMailMessageType.JoinInBeinvited, string.Empty, 0));
            Assert.Equal(1, ((GcClanOperationResult)joined.Find(m => m is GcClanOperationResult)).Result);
            Assert.Equal("South", ((GcSelfClanInfo)joined.Find(m => m is GcSelfClanInfo)).ClanInfo.Description);

            // a mate can't fire the manager
            List<AbstractNetMessage> fire = Send(server, mate, new CgClanOperation(mate.PlayerId, clan.ClanId, (byte)ClanMailMessageType.Fire, string.Empty, leader.PlayerId));
            Assert.Equal(0, ((GcClanOperationResult)fire.Find(m => m is GcClanOperationResult)).Result);

            // the alliance centre's ruin takes no request; rebuilt, the mate's footman goes to it
            Assert.Equal(0, ((GcClanOperationResult)Send(server, TestGame.Relogin(server)[0] as GcLoginResult,
                new CgClanOperation(leader.PlayerId, clan.ClanId, (byte)ClanMailMessageType.RequistHelp, string.Empty, 0)).Find(m => m is GcClanOperationResult)).Result);
            leader.Buildings.Find(b => b.BuildingType == (byte)AutoGenerate.Type.BuildingType.AllianceCenter).Level = 1;
            GcLoginResult again = (GcLoginResult)TestGame.Relogin(server)[0];
            Assert.Equal(1, ((GcClanOperationResult)Send(server, again,
                new CgClanOperation(leader.PlayerId, clan.ClanId, (byte)ClanMailMessageType.RequistHelp, string.Empty, 0)).Find(m => m is GcClanOperationResult)).Result);
            PlayerVillage giver = server.Game.FindPlayer(mate.PlayerId);
            int footmen = giver.TroopProduced[0].TroopNumList[0].Value;
            List<AbstractNetMessage> given = Send(server, mate, new CgDonate(mate.PlayerId, leader.PlayerId, new Dictionary<int, int> { { 1, 1 } }));
            Assert.True(((GcDonateResult)given.Find(m => m is GcDonateResult)).Result);
            Assert.Equal(footmen - 1, giver.TroopProduced[0].TroopNumList[0].Value);
            Assert.Equal(1, Assert.Single(leader.AllianceTroop).Num);
            GcBeDonated received = (GcBeDonated)Send(server, again, new CgHeartbeat()).Find(m => m is GcBeDonated);
            Assert.Equal(mate.PlayerId, received.SourcePlayerId);

            // the manager fires the mate, who is told at his next request
            Send(server, again, new CgClanOperation(leader.PlayerId, clan.ClanId, (byte)ClanMailMessageType.Fire, string.Empty, mate.PlayerId));
            GcSelfClanInfo none = (GcSelfClanInfo)Send(server, mate, new CgHeartbeat()).Find(m => m is GcSelfClanInfo);
            Assert.Null(none.ClanInfo);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A clan troop refresh while the info view shows a gold mine leaves the view on the gold mine.
    /// </summary>
    [Fact]
    public void ClanTroopRefreshLeavesTheShownBuildingsInfo()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingGoldMine mine = TestGame.First<BuildingGoldMine>();
            ViewBuildingInfo view = (ViewBuildingInfo)UIManager.Instance.GetViewByType(typeof(ViewBuildingInfo));
            view.OpenView(mine);
            TestGame.RunFramesUntil(() => view.attributeList.gameObject.activeInHierarchy);

            TestGame.Player.ClanManager.RefreshDonatCount();

            Assert.Same(mine, typeof(PanelAttributeList)
                .GetField("_building", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(view.attributeList));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The create form of the alliance center's clan view sends the clan; the server's answer makes
    /// the player its manager and only member.
    /// </summary>
    private static ClanManager CreateClan()
    {
        ViewClanCreate view = UIManager.Instance.GetViewByType(typeof(ViewClanCreate)) as ViewClanCreate;
        view.OpenView();
        PanelClanCreate form = view.panelClanCreate;
        form.Refresh();
        form.inputName.text = " Night Watch ";
        form.inputDescription.text = "North";
        Click(form.btnJoinType);
        Click(form.btnSubmit);
        ClanManager clan = Level.Instance.PlayerRole.ClanManager;
        TestGame.RunFramesUntil(() => clan.HasClan());
        return clan;
    }

    /// <summary>
    /// The neighbour logs in on the server stand-in, as a second device does.
    /// </summary>
    private static GcLoginResult Neighbour(GameServer server)
    {
        return (GcLoginResult)server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, "0", "Neighbour", string.Empty, 0) })[0];
    }

    private static List<AbstractNetMessage> Send(GameServer server, GcLoginResult login, AbstractNetMessage message)
    {
        return server.Game.Process(login.SessionId, new List<AbstractNetMessage> { message });
    }

    /// <summary>
    /// A button takes a click only some time after the last one, and calls back in its Update.
    /// </summary>
    private static void Click(ItemButton button)
    {
        for (int i = 0; i < 10; i++)
        {
            PlayerLoop.RunFrame();
        }
        button.gameObject.SendMessage("OnClick");
        PlayerLoop.RunFrame();
    }
}
