using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Message;
using UnityEngine;
using Xunit;

public class GameServerTests
{
    // Each test starts from no objects, as a new start of the player does.
    public GameServerTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public async Task LoginGivesSeededVillageAndCreatedBuildingComesBack()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer(port);
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        try
        {
            // The client's own handlers of 102 and 104 store what the reply carries.
            NetMessageCenter.Instance.CleanAndRestartNetwork();
            await Send(new CgLoginByToken("device", "10001", "Tester", "2.2.2.0", 0));
            MapDataCollection village = RecordManager.Instance().CurrentMapData;
            Assert.True(MapDataCollection.PlayerId > 0);
            Assert.True(MapDataCollection.SessionId > 0);
            Assert.NotEmpty(village.roleRecord.HeroInfoList);
            Assert.Contains(village.buildingRecords, b => b.BuildingType == (byte)AutoGenerate.Type.BuildingType.Main);

            int uid = village.buildingRecords.Max(b => b.Uid) + 1;
            NetMessageCenter.Instance.AddMessage(new CgCreateBuilding(MapDataCollection.PlayerId,
                new RecordBuildingInfoMacro(uid, (byte)AutoGenerate.Type.BuildingType.Barracks, 0, 30f, 30f, 0, 1, 2, 0)));
            await Send(new CgRequestAllInfo(MapDataCollection.PlayerId));
            Assert.Contains(RecordManager.Instance().CurrentMapData.buildingRecords, b => b.Uid == uid && b.Position_x == 30f);
        }
        finally
        {
            MapDataCollection.SessionId = 0;
            MapDataCollection.PlayerId = 0;
            server.Stop();
        }
    }

    /// <summary>
    /// A new player's login (error code 2) starts the tutorial, and the server keeps how far
    /// it went for the next login.
    /// </summary>
    [Fact]
    public void ANewPlayerStartsTheTutorialWhoseProgressTheServerKeeps()
    {
        GameServer server = TestGame.Boot(true);
        try
        {
            // The welcome dialog read, the next steps run and the progress is sent.
            TestGame.RunFramesUntil(() => { EventManage.Instance.OnDialogFinish(); return TestGame.PlayerRecord(server).CurrentEvent != null; });
            EventMacro kept = TestGame.PlayerRecord(server).CurrentEvent;
            Assert.True(kept.EventID > 0 && kept.ActionID > 0);
            Assert.Equal(0, kept.FinishEvent);
            Assert.Same(kept, ((GcAllInfo)TestGame.Relogin(server)[1]).CurrentEvent);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A second login of the player's pgid (another device) kicks the running client out: its next
    /// request is answered GcKickOut, and it logs in again with a session of its own.
    /// </summary>
    [Fact]
    public void ASecondLoginKicksTheEarlierSessionWhichLogsInAgain()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int other = ((GcLoginResult)TestGame.Relogin(server)[0]).SessionId;
            NetMessageCenter.Instance.SendMessageImmediately(new CgRequestAllInfo(MapDataCollection.PlayerId));
            TestGame.RunFramesUntil(() => MapDataCollection.SessionId > other);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_001" && Level.Instance != null && Level.Instance.IsInited());
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// An upgrade paid as the building's tool bar pays it takes the next level's price on the
    /// server too, and a cancel gives it back on both sides.
    /// </summary>
    [Fact]
    public void AnUpgradeAndItsCancelMoveTheSameResourceOnTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingBase storage = TestGame.Player.BuildingList.Find(b => b.BuildingType == (int)AutoGenerate.Type.BuildingType.ManaStorage);
            Assert.Equal(AutoGenerate.Type.CostType.Gold, storage.CostType);
            int cost = storage.UpgradingCostGold;
            Assert.True(cost > 0);
            int gold = TestGame.Player.ResourceManager.Gold;
            Assert.True(TestGame.Player.ResourceManager.Cost(storage.CostType, cost, true, storage.UpgradeLevelUnsafe));
            Assert.Equal(gold - cost, TestGame.Player.ResourceManager.Gold);
            TestGame.RunFramesUntil(() => TestGame.PlayerRecord(server).FindBuilding(storage.id).UpgradeEndTime > 0);
            Assert.Equal(gold - cost, TestGame.ServerResource(server, true));

            storage.UpgradeCancel();
            NetMessageCenter.Instance.Flush();
            TestGame.RunFramesUntil(() => TestGame.PlayerRecord(server).FindBuilding(storage.id).UpgradeEndTime == 0);
            Assert.Equal(gold, TestGame.Player.ResourceManager.Gold);
            Assert.Equal(gold, TestGame.ServerResource(server, true));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    private static async Task Send(AbstractNetMessage msg)
    {
        NetMessageCenter.Instance.SendMessageImmediately(msg);
        for (int frame = 0; frame < 300 && !NetMessageCenter.Instance.IsAllMsgReceived(); frame++)
        {
            PlayerLoop.RunFrame();
            await Task.Delay(10);
        }
        Assert.True(NetMessageCenter.Instance.IsOK());
    }
}
