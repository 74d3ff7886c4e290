using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;

public class StoreTests
{
    // Each test starts from no objects, as a new start of the player does.
    public StoreTests()
    {
        UnityEngine.PlayerLoop.Reset();
        // The boxes of an earlier test ended with its objects.
        MessageBoxManager.Instance.Reset();
    }

    /// <summary>
    /// A gem pack and a VIP pack bought from the crystal shop, with the store ready (as it answers
    /// the start) but not paying (it answers the buy as cancelled): the loading animation the buy
    /// starts is stopped, no receipt goes to the server and no gems are credited anywhere.
    /// </summary>
    [Fact]
    public void GemPackTheStoreDoesNotPayForCreditsNoGems()
    {
        GameServer server = TestGame.Boot();
        try
        {
            using (StoreCheck check = new StoreCheck(null))
            {
                int crystal = Level.Instance.PlayerRole.Crystal;
                PanelTreasureStore store = OpenStore().treasureStore;
                Assert.True(Store.Instance.IsStoreReady());

                foreach (string icon in new[] { "Gem", "Vip" })
                {
                    System.Threading.Thread.Sleep(250);
                    Click(TreasureRow(store, icon).btnSelect.gameObject);
                    Assert.True(Store.IsWaitingBuyResultFromApple);
                    Assert.True(LoadManager.Instance.LoadingAnim.activeSelf);
                    TestGame.RunFramesUntil(() => !Store.IsWaitingBuyResultFromApple);
                    RunFrames(20);

                    Assert.False(LoadManager.Instance.LoadingAnim.activeSelf);
                }
                Assert.Empty(check.Sent.FindAll(m => m is CgCheckIap));
                Assert.Equal(crystal, Level.Instance.PlayerRole.Crystal);
                Assert.Equal(crystal, server.Game.FindPlayer(MapDataCollection.PlayerId).RoleRecord.Crystal);
            }
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A gem pack the store pays for (by this test's own call): its receipt goes to the server in
    /// CgCheckIap. The server stand-in answers Invalid, so no gems are credited and the receipt is
    /// dropped; only when the test answers the check as the store's server would on Success are the
    /// pack's gems credited.
    /// </summary>
    [Fact]
    public void PaidGemPackIsCheckedByTheServerAndCreditsGemsOnlyOnItsSuccess()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            int crystal = Level.Instance.PlayerRole.Crystal;
            IAPConfig gems = null;
            Func<GcCheckIapResult, AbstractNetMessage[]> answer = null;
            using (StoreCheck check = new StoreCheck(result => answer == null ? null : answer(result)))
            {
                PanelTreasureStore store = OpenStore().treasureStore;
                ItemTreasureButton pack = TreasureRow(store, "Gem");
                gems = CharacterDefineData.Instance.Manager.IAPConfigData.IAPConfigList.Find(c => c.type_id + "Icon" == pack.bg.spriteName);

                StoreKit.PayNextBuy("receipt-1");
                Click(pack.btnSelect.gameObject);
                TestGame.RunFramesUntil(() => check.Received.Exists(m => m is GcCheckIapResult));
                RunFrames(20);

                CgCheckIap sent = (CgCheckIap)check.Sent.Find(m => m is CgCheckIap);
                Assert.Equal("receipt-1", sent.Receipt);
                Assert.Equal(gems.type_id, sent.TypeId);
                Assert.Equal((int)IAPChecker.CheckResult.Invalid, ((GcCheckIapResult)check.Received.Find(m => m is GcCheckIapResult)).ErrorCode);
                Assert.Equal(crystal, Level.Instance.PlayerRole.Crystal);
                Assert.Equal(crystal, village.RoleRecord.Crystal);
                Assert.False(IAPChecker.Instance.StoreData.HasRecord(sent.Timestamp));

                // The store's server says Success and sends the new crystal count.
                answer = result => new AbstractNetMessage[]
                {
                    new GcCheckIapResult(true, result.StoreType, (int)IAPChecker.CheckResult.Success, result.Timestamp),
                    new GcCrystalUpdated(0, crystal + gems.gem),
                };
                StoreKit.PayNextBuy("receipt-2");
                System.Threading.Thread.Sleep(250);
                Click(pack.btnSelect.gameObject);
                TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Crystal != crystal);
                RunFrames(20);

                Assert.Equal("receipt-2", ((CgCheckIap)check.Sent.FindLast(m => m is CgCheckIap)).Receipt);
                Assert.Equal(crystal + gems.gem, Level.Instance.PlayerRole.Crystal);
                Assert.Empty(IAPChecker.Instance.StoreData.DictionaryRecord);
            }
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A tenth of the gold storage bought with crystals: the gold is added and the price from the
    /// exchange table taken, on the client and on the server.
    /// </summary>
    [Fact]
    public void GoldBoughtWithCrystalsIsAddedAndPaidOnClientAndServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            ResourceManager resources = Level.Instance.PlayerRole.ResourceManager;
            int crystal = Level.Instance.PlayerRole.Crystal;
            int gold = resources.Gold;
            float serverGold = ServerGold(village);
            ItemTreasureButton row = TreasureRow(OpenStore().treasureStore, "Gold_10");
            int bought = int.Parse(row.treasure.text);
            TokenExchangeRulesProperty rule = CharacterDefineData.Instance.Manager.TokenExchangeRulesPropertyData.GetPropertyByKeyName(TokenExchangeType.Gold);
            int price = Mathf.CeilToInt(bought * rule.CoefInitial);

            Click(row.btnSelect.gameObject);
            Confirm();
            TestGame.RunFramesUntil(() => village.RoleRecord.Crystal != crystal);

            Assert.Equal(resources.GoldCapacity / 10, bought);
            Assert.Equal(gold + bought, resources.Gold);
            Assert.Equal(crystal - price, Level.Instance.PlayerRole.Crystal);
            Assert.Equal(serverGold + bought, ServerGold(village));
            Assert.Equal(crystal - price, village.RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A shield bought from the pay-tools tab: the server takes its crystals and starts the shield
    /// and its buy cooldown, the client takes the same crystals and keeps both times; during the
    /// cooldown a second shield is refused before anything is sent.
    /// </summary>
    [Fact]
    public void ShieldBoughtStartsTheShieldAndItsCooldownAndASecondIsRefused()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            int crystal = Level.Instance.PlayerRole.Crystal;
            ShieldShopConfig shield = CharacterDefineData.Instance.Manager.ShieldShopConfigData.ShieldShopConfigList[0];
            ItemPayTool row = PayToolRow(OpenStore(true).payToolsStore, 0);

            Click(row.btnBuy.gameObject);
            Confirm();
            TestGame.RunFramesUntil(() => !MapDataCollection.CanBuyShield);
            RunFrames(5);

            Assert.Equal(crystal - shield.Cost, Level.Instance.PlayerRole.Crystal);
            Assert.Equal(crystal - shield.Cost, village.RoleRecord.Crystal);
            Assert.InRange(MapDataCollection.TimerShieldLeft.RealTimeLeft, shield.Length * 3600 - 5, shield.Length * 3600);
            Assert.InRange(PlayerVillage.SecondsLeft(village.ShieldEndTime), shield.Length * 3600 - 5, shield.Length * 3600);

            System.Threading.Thread.Sleep(250);
            Click(row.btnBuy.gameObject);
            Assert.False(MessageBoxManager.Instance.IsMessageBoxActive(MessageBoxManager.MessageBoxType.Cost));
            RunFrames(20);
            Assert.Equal(crystal - shield.Cost, village.RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A paid boost bought from the pay-tools tab: the server takes its price and the boost runs on
    /// the client for the table's time, so it can't be bought again while it runs.
    /// </summary>
    [Fact]
    public void PayToolBoughtIsPaidOnBothSidesAndItsBoostRuns()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            int crystal = Level.Instance.PlayerRole.Crystal;
            PayPropsDefines tool = CharacterDefineData.Instance.Manager.PayPropsDefinesData.PayPropsDefinesList[0];
            int shields = CharacterDefineData.Instance.Manager.ShieldShopConfigData.ShieldShopConfigList.Count;
            ItemPayTool row = PayToolRow(OpenStore(true).payToolsStore, shields);

            Click(row.btnBuy.gameObject);
            Click(((MessageBoxOkCancelPrice)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.OkCancelPrice)).btnOk.gameObject);
            TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Crystal != crystal);
            RunFrames(20);

            Assert.Equal(crystal - tool.Cost, Level.Instance.PlayerRole.Crystal);
            Assert.Equal(crystal - tool.Cost, village.RoleRecord.Crystal);
            Assert.InRange(PanelPayToolsStore.GetToolBuffLeftTime((int)tool.PayPropsType), tool.LimitTime - 5, tool.LimitTime);
            // the next start gets the boost again
            GcAllTimeBuffList kept = (GcAllTimeBuffList)TestGame.Relogin(server).Find(m => m is GcAllTimeBuffList);
            Assert.Equal((int)tool.BuffType, Assert.Single(kept.TimeBuffArray).TimeBuffType);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The defence list asked to jump to its last building: the jump lands on that building's row,
    /// though the pay-trap rows inserted after the traps shift the rows against the table's list.
    /// </summary>
    [Fact]
    public void DefenceListJumpsToTheRowOfTheAskedBuilding()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PanelBuildingStore store = OpenStore().buildingStore;
            var rows = (List<ItemDataBase>)typeof(PanelBuildingStore)
                .GetField("_datas", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(store);
            store.RefreshItemsByData((int)BuildingSort.Defense);
            int last = rows.FindLastIndex(row => ((ItemBuildingData)row).IsNormalBuilding);
            int type = ((ItemBuildingData)rows[last]).buildingType;

            store.RefreshItemsByData((int)BuildingSort.Defense, type);

            Assert.Equal(last, store.jumpToItemNow);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// Opens the store from the HUD's crystal button, or its shield button for the pay-tools tab.
    /// </summary>
    private static ViewStoreBuilding OpenStore(bool payTools = false)
    {
        ViewInterface hud = (ViewInterface)Level.Instance.interfaceView;
        Click((payTools ? hud.btnAddShield : hud.btnAddCrystal).gameObject);
        RunFrames(10);
        return (ViewStoreBuilding)UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding));
    }

    /// <summary>
    /// A tap on the button; its callback runs in the next frame's Update.
    /// </summary>
    private static void Click(GameObject button)
    {
        Assert.True(UICamera.Click(button));
        PlayerLoop.RunFrame();
    }

    private static ItemTreasureButton TreasureRow(PanelTreasureStore store, string icon)
    {
        return (ItemTreasureButton)store.GetItemButtons.Find(b => ((ItemTreasureButton)b).bg.spriteName.StartsWith(icon));
    }

    private static ItemPayTool PayToolRow(PanelPayToolsStore store, int index)
    {
        return (ItemPayTool)store.GetItemButtons[index];
    }

    private static void Confirm()
    {
        MessageBoxCost box = (MessageBoxCost)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.Cost);
        Assert.True(box.IsActive());
        Click(box.btnOk.gameObject);
    }

    private static float ServerGold(PlayerVillage village)
    {
        float gold = 0;
        village.ResourceProducing.ForEach(r => gold += r.Gold);
        return gold;
    }

    private static void RunFrames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.RunFrame();
            System.Threading.Thread.Sleep(2);
        }
    }

    /// <summary>
    /// Stands between the client and the server stand-in: keeps what each sends, and lets the test
    /// answer the receipt check in the server's place (answer null: the stand-in's answer stays).
    /// </summary>
    private sealed class StoreCheck : IDisposable
    {
        private readonly List<AbstractNetMessage> _sent = new List<AbstractNetMessage>();
        private readonly List<AbstractNetMessage> _received = new List<AbstractNetMessage>();
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _server = Environment.GetEnvironmentVariable("GAME_SERVER");

        public StoreCheck(Func<GcCheckIapResult, AbstractNetMessage[]> answer)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
            Task.Run(() =>
            {
                HttpClient client = new HttpClient();
                while (_listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = _listener.GetContext(); } catch (HttpListenerException) { return; }
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    byte[] reply = client.PostAsync("http://" + _server + context.Request.Url.AbsolutePath, new ByteArrayContent(body.ToArray()))
                        .Result.Content.ReadAsByteArrayAsync().Result;
                    if (context.Request.Url.AbsolutePath == "/rttds_gameserver/process")
                    {
                        int session;
                        List<AbstractNetMessage> sent = NetMessageBatch.Read(body.ToArray(), out session);
                        List<AbstractNetMessage> received = new List<AbstractNetMessage>();
                        foreach (AbstractNetMessage message in NetMessageBatch.Read(reply, out session))
                        {
                            AbstractNetMessage[] instead = answer != null && message is GcCheckIapResult ? answer((GcCheckIapResult)message) : null;
                            received.AddRange(instead ?? new[] { message });
                        }
                        lock (_sent)
                        {
                            _sent.AddRange(sent);
                            _received.AddRange(received);
                        }
                        reply = NetMessageBatch.Write(session, received);
                    }
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            });
        }

        public List<AbstractNetMessage> Sent
        {
            get { lock (_sent) { return new List<AbstractNetMessage>(_sent); } }
        }

        public List<AbstractNetMessage> Received
        {
            get { lock (_sent) { return new List<AbstractNetMessage>(_received); } }
        }

        public void Dispose()
        {
            _listener.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER", _server);
        }
    }
}
