using System;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;
using static TestGame;

// Village building jobs from the village the game boots into, each through the client's own entry
// and the batched sync to the server stand-in.
public class VillageTests
{
    // Each test starts from no objects, as a new start of the player does.
    public VillageTests()
    {
        UnityEngine.PlayerLoop.Reset();
        // The boxes and the pooled bars of an earlier test ended with its objects.
        MessageBoxManager.Instance.Reset();
        ObjectPoolManager.Instance.Clear();
    }

    // The gold the server's record keeps in the building.
    static float ServerGold(GameServer server, int uid)
    {
        RecordResourceProducingMacro record = PlayerRecord(server).ResourceProducing.Find(r => r.Uid == uid);
        return record == null ? 0 : record.Gold;
    }

    // The server's production record of the building.
    static RecordResourceProducingMacro Produced(GameServer server, int uid)
    {
        return PlayerRecord(server).ResourceProducing.Find(r => r.Uid == uid);
    }

    // A press on the ground and its release at the same place.
    static void Tap(Vector3 at)
    {
        Input.SetMousePosition(Camera.mainCamera.WorldToScreenPoint(at));
        Input.SetMouseButton(0, true);
        PlayerLoop.RunFrame();
        Input.SetMouseButton(0, false);
        PlayerLoop.RunFrame();
    }

    // Drags the selected building from grab to the right, two build cells a frame, past its own
    // place to the first spot where it may be put down, as a player looks for room (the village's
    // obstacles are placed at random); returns where it was put down.
    static Vector3 DragToFreeSpot(BuildingBase building, Vector3 grab)
    {
        Input.SetMousePosition(Camera.mainCamera.WorldToScreenPoint(grab));
        Input.SetMouseButton(0, true);
        PlayerLoop.RunFrame();
        Vector3 at = grab;
        do
        {
            at.x += 8;
            Input.SetMousePosition(Camera.mainCamera.WorldToScreenPoint(at));
            PlayerLoop.RunFrame();
        }
        while ((at.x - grab.x < 16 || !building.CanPutDown()) && at.x < 180);
        Input.SetMouseButton(0, false);
        PlayerLoop.RunFrame();
        Assert.Equal(building.Position, building.curSelOriginalPos);
        return building.Position;
    }

    // A button calls back in its next update, and takes a second click only 0.2 s later.
    static void Click(GameObject button)
    {
        Assert.True(UICamera.Click(button));
        for (int i = 0; i < 8; i++)
        {
            PlayerLoop.RunFrame();
        }
    }

    // Places a building of the type from the store and confirms it on the build menu.
    static BuildingBase Place(BuildingType type)
    {
        BuildingBase building = ((SceneBuilding)Level.Instance.gameScene).BuildABuilding((int)type);
        UICamera.Click(Level.Instance.menuBuild.btnOk.gameObject);
        PlayerLoop.RunFrame();
        return building;
    }

    // The selected building's tool bar: Cancel, its first button while it is built, and the box's OK.
    static void CancelTheSelectedWork()
    {
        Click(GameObject.Find("UIRoot/Camera/ViewInterface/buildingFuncToolBar/grid/ItemFuncToolBtn(Clone)/btn"));
        Click(((MessageBoxOkCancel)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.OkCancel)).btnOk.gameObject);
    }

    // Places the Defence page's heavy trap filled for crystals from the store and confirms it on the
    // build menu; row is its store row.
    static BuildingTrap PlaceTheDefencePagesFilledHeavyTrap(out ItemBuildingButton row)
    {
        Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnStore"));
        Click(Array.Find(GameObject.Find("UIRoot/Camera/ViewStore").GetComponentsInChildren<ItemStoreMainBtn>(),
            b => b.storeName.text == "STORE_Defence").btn.gameObject);
        row = Array.Find(GameObject.Find("UIRoot/Camera/ViewStoreBuilding").GetComponentsInChildren<ItemBuildingButton>(),
            r => r.buildingName.text == "HeavyTrap_Name" + Localization.instance.Get("TRAP_FILLED"));
        Click(row.btnSelect.gameObject);
        BuildingTrap trap = (BuildingTrap)((SceneBuilding)Level.Instance.gameScene).GetCurSelActor();
        UICamera.Click(Level.Instance.menuBuild.btnOk.gameObject);
        PlayerLoop.RunFrame();
        return trap;
    }

    [Fact]
    public void PlacingAStoreBuildingPaysItsCostAndTheServerKeepsIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            float mana = Player.ResourceManager.Mana;
            BuildingBase mine = Place(BuildingType.GoldMine);

            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(mine.id) != null);
            Assert.True(mine.IsCreated());
            Assert.True(mine.IsUpgrading());
            Assert.Equal(mana - mine.GetBuildingDefines().BuildingCost, Player.ResourceManager.Mana);
            Assert.Equal(Player.ResourceManager.Mana, TestGame.ServerResource(server, false));
            Assert.False(WorkerManage.Instance.IsHaveLeisureWorker);
            RecordBuildingInfoMacro record = PlayerRecord(server).FindBuilding(mine.id);
            Assert.Equal((int)BuildingType.GoldMine, record.BuildingType);
            Assert.Equal(0, record.Level);
            Assert.Equal(mine.Position.x, record.Position_x);
            Assert.Equal(mine.Position.z, record.Position_z);
            // The next login gives the mine its production from the build's end (in seconds), where
            // the client's FinishUpgrade starts it; without a record it would come back full.
            GcAllInfo login = (GcAllInfo)TestGame.Relogin(server).Find(m => m is GcAllInfo);
            RecordResourceProducingMacro produced = Array.Find(login.ResourceProducingRecords, r => r.Uid == mine.id);
            Assert.NotNull(produced);
            Assert.Equal(record.UpgradeEndTime * 1000L, produced.LastCheckedTime);
            Assert.Equal(0, produced.Gold);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheUpgradeViewsButtonPaysTheUpgradeAndStartsItHereAndOnTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingMain main = First<BuildingMain>();
            Tap(main.Position);
            Assert.Same(main, ((SceneBuilding)Level.Instance.gameScene).GetCurSelActor());
            Assert.Equal(CostType.Gold, main.CostType);
            float gold = Player.ResourceManager.Gold;

            // The tool bar's Update opens the upgrade view, whose button starts it.
            PanelBuildingFuncToolBar toolBar = (PanelBuildingFuncToolBar)UnityEngine.Object.FindObjectOfType(typeof(PanelBuildingFuncToolBar));
            typeof(PanelBuildingFuncToolBar).GetMethod("OnShowBuildingFunc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(toolBar, new object[] { (int)PanelBuildingFuncToolBar.FuncType.Update });
            ViewBuildingUpgrade view = (ViewBuildingUpgrade)UIManager.Instance.GetViewByType(typeof(ViewBuildingUpgrade));
            PlayerLoop.RunFrame();
            UICamera.Click(view.mainBuildingUpgradeInfo.btnUpgrade.gameObject);
            PlayerLoop.RunFrame();

            Assert.True(main.IsUpgrading());
            Assert.Equal(gold - main.UpgradingCostGold, Player.ResourceManager.Gold);
            Assert.False(WorkerManage.Instance.IsHaveLeisureWorker);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(main.id).UpgradeEndTime > 0);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void PlacingATrapPaysItsGoldAndTheServerKeepsIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // The loaded village leaves no build menu open (its OK would build the last trap again).
            Assert.False(Level.Instance.menuBuild.gameObject.activeSelf);
            float gold = Player.ResourceManager.Gold;
            BuildingTrap trap = (BuildingTrap)Place(BuildingType.Trap);

            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(trap.id) != null);
            Assert.True(trap.IsUpgrading());
            Assert.Equal(gold - trap.GetBuildingDefines().BuildingCost, Player.ResourceManager.Gold);
            Assert.False(WorkerManage.Instance.IsHaveLeisureWorker);

            // Cancelled while built, it goes away with its gold back, here and on the server.
            CancelTheSelectedWork();
            Assert.DoesNotContain(trap, Player.BuildingList);
            Assert.Equal(gold, Player.ResourceManager.Gold);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(trap.id) == null);
            Assert.Equal((int)gold, ServerResource(server, true));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The store's Defence page lists each trap also filled for crystals; that row's trap is
    /// placed, paid in crystals here and on the server, which keeps it with its charges full.
    /// </summary>
    [Fact]
    public void TheDefencePagesCrystalFilledTrapIsPaidInCrystalsAndKeptFull()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = Player.Crystal;
            ItemBuildingButton row;
            BuildingTrap trap = PlaceTheDefencePagesFilledHeavyTrap(out row);

            Assert.Equal(crystal - int.Parse(row.cost.text), Player.Crystal);
            TestGame.RunFramesUntil(() => PlayerRecord(server).Traps.Exists(t => t.Uid == trap.id));
            Assert.True(trap.TrapLeftCount > 0);
            Assert.Equal(trap.TrapLeftCount, PlayerRecord(server).Traps.Find(t => t.Uid == trap.id).Num);
            Assert.Equal(Player.Crystal, PlayerRecord(server).RoleRecord.Crystal);
            Assert.NotNull(PlayerRecord(server).FindBuilding(trap.id));

            // Cancelled while built, it goes away with its crystals back (not a gold price),
            // here and on the server, which keeps neither it nor its charges.
            CancelTheSelectedWork();
            Assert.DoesNotContain(trap, Player.BuildingList);
            Assert.Equal(crystal, Player.Crystal);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(trap.id) == null);
            Assert.Equal(crystal, PlayerRecord(server).RoleRecord.Crystal);
            Assert.False(PlayerRecord(server).Traps.Exists(t => t.Uid == trap.id));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The filled trap, read back at a relogin while it is still being built, is cancelled
    /// with its crystals back (not its gold price), here as on the server.
    /// </summary>
    [Fact]
    public void TheFilledTrapCancelledAfterAReloginGivesItsCrystalsBack()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = Player.Crystal;
            float gold = Player.ResourceManager.Gold;
            ItemBuildingButton row;
            int uid = PlaceTheDefencePagesFilledHeavyTrap(out row).id;
            TestGame.RunFramesUntil(() => PlayerRecord(server).Traps.Exists(t => t.Uid == uid));

            Level before = Level.Instance;
            Level.OnBackHome(true);
            BuildingBase trap = null;
            TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance != before && Level.Instance.IsInited()
                && (trap = Player.BuildingList.Find(b => b.id == uid)) != null);
            Assert.True(trap.IsUpgrading());
            Tap(trap.Position);
            CancelTheSelectedWork();

            Assert.DoesNotContain(trap, Player.BuildingList);
            Assert.Equal(crystal, Player.Crystal);
            Assert.Equal(gold, Player.ResourceManager.Gold);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(uid) == null);
            Assert.Equal(crystal, PlayerRecord(server).RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void HiringABuilderBuildsAWorkerShackForCrystalsThatBringsOneMoreBuilder()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int workers = WorkerManage.Instance.GetWorkerTotal;
            int cost = WorkerManage.Instance.GetNextWorkerShackCost();
            int crystal = Player.Crystal;
            // The HUD's "+ builder" opens the store's resource list, which offers the hut.
            UICamera.Click(((ViewInterface)Level.Instance.interfaceView).btnAddWorker.gameObject);
            ViewStoreBuilding store = (ViewStoreBuilding)UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding));
            var rows = (System.Collections.Generic.List<ItemDataBase>)typeof(PanelBuildingStore)
                .GetField("_datas", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(store.buildingStore);
            RunFramesUntil(() => rows.Count > 0);
            Assert.Contains(rows, row => ((ItemBuildingData)row).buildingType == (int)BuildingType.WorkerShack);
            BuildingBase shack = Place(BuildingType.WorkerShack);
            Assert.Equal(crystal - cost, Player.Crystal);

            Pass(91);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(shack.id) != null && PlayerRecord(server).FindBuilding(shack.id).Level == 1);
            Assert.Equal(1, shack.BuildingLevel);
            Assert.Equal(workers + 1, WorkerManage.Instance.GetWorkerTotal);
            Assert.Equal(2, PlayerRecord(server).Buildings.FindAll(b => b.BuildingType == (int)BuildingType.WorkerShack).Count);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void DraggingABuildingMovesItAndTheBatchTellsTheServerThenTheLayoutIsBackedUp()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // Held by its corner that no other building covers: a tap selects it.
            BuildingBase barracks = First<BuildingBarracks>();
            Vector3 corner = new Vector3(1, 0, 4);
            Tap(barracks.Position + corner);
            Vector3 moved = DragToFreeSpot(barracks, barracks.Position + corner);
            Assert.True(Player.IsBuildLayoutChanged());

            Pass(91);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(barracks.id).Position_x == moved.x
                && PlayerRecord(server).FindBuilding(barracks.id).Position_z == moved.z);

            // The player saves the layout; the server's answer clears the changed mark, and the
            // server keeps that layout after a later move.
            Player.BackupBuildLayout();
            TestGame.RunFramesUntil(() => !Player.IsBuildLayoutChanged());
            Vector3 later = DragToFreeSpot(barracks, moved + corner);
            Pass(91);
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(barracks.id).Position_x == later.x);
            Assert.Equal(moved.x, Array.Find(PlayerRecord(server).CopyBuildings, b => b.Uid == barracks.id).Position_x);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void CollectingAMineMovesItsGoldIntoTheStorageHereAndOnTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingGoldMine mine = First<BuildingGoldMine>();
            BuildingMain main = First<BuildingMain>();
            BuildingGoldStorage storage = First<BuildingGoldStorage>();
            float gold = Player.ResourceManager.Gold;

            // A minute and a half of production; the sync that falls due goes out with nothing
            // collected yet.
            Pass(91);
            TestGame.RunFramesUntil(() => mine.Gold >= 1);
            int mined = mine.Resource;
            mine.OnCollect(0);
            Assert.Equal(gold + mined, Player.ResourceManager.Gold);

            // The server keeps the gold where the client put it: the town hall first, then the
            // storage.
            Pass(91);
            TestGame.RunFramesUntil(() => ServerGold(server, main.id) + ServerGold(server, storage.id) == gold + mined);
            Assert.Equal(main.Gold, ServerGold(server, main.id));
            Assert.Equal(storage.Gold, ServerGold(server, storage.id));
            Assert.Equal(0, ServerGold(server, mine.id));

            // An upgrade stops its work: the server keeps what it made at its level and its clock at
            // the upgrade's end (a restart during it reads that), a cancel sets the clock to then and
            // a finish with crystals too, so the next login gives what it produced and no more.
            Assert.True(mine.Gold >= 1);
            Assert.True(Player.ResourceManager.Cost(mine.CostType, mine.UpgradingCostMana, true, mine.UpgradeLevelUnsafe));
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(mine.id).UpgradeEndTime > 0);
            Assert.InRange(ServerGold(server, mine.id), mine.Gold - 0.2f, mine.Gold + 0.2f);
            Assert.Equal(mine.UpgradeEndTime * 1000L, Produced(server, mine.id).LastCheckedTime);
            mine.UpgradeCancel();
            NetMessageCenter.Instance.Flush();
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(mine.id).UpgradeEndTime == 0);
            Assert.InRange(Produced(server, mine.id).LastCheckedTime, TimerManager.GetMillisecondFromNow() - 2000, TimerManager.GetMillisecondFromNow());
            Assert.True(Player.ResourceManager.Cost(mine.CostType, mine.UpgradingCostMana, true, mine.UpgradeLevelUnsafe));
            Assert.True(mine.SpeedUpgrade());
            TestGame.RunFramesUntil(() => PlayerRecord(server).FindBuilding(mine.id).Level == 2);
            RecordResourceProducingMacro login = Array.Find(((GcAllInfo)TestGame.Relogin(server).Find(m => m is GcAllInfo)).ResourceProducingRecords, r => r.Uid == mine.id);
            Assert.InRange(login.Gold, mine.Gold - 0.2f, mine.Gold + 0.2f);
            Assert.InRange(login.LastCheckedTime, TimerManager.GetMillisecondFromNow() - 2000, TimerManager.GetMillisecondFromNow());
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void RefillingASpentTrapPaysItsCrystalsAndTheServerKeepsItsCharges()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingTrap trap = First<BuildingTrap>();
            Assert.Equal(0, trap.TrapLeftCount);
            int crystal = Player.Crystal;
            int cost = trap.FillCost;
            trap.FillingTrap();
            Assert.Equal(trap.MaxFillCount, trap.TrapLeftCount);
            Assert.Equal(crystal - cost, Player.Crystal);

            // The server thread applies the charges and the price one after the other.
            TestGame.RunFramesUntil(() => PlayerRecord(server).Traps.Find(t => t.Uid == trap.id).Num == trap.MaxFillCount
                && PlayerRecord(server).RoleRecord.Crystal == Player.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void RemovingAnObstaclePaysForItAndTheServerDropsItWhenItIsCleared()
    {
        GameServer server = TestGame.Boot();
        try
        {
            SundryBase obstacle = Player.SundriesManager.SundryList.Find(s => PlayerRecord(server).Sundries.Exists(r => r.Uid == s.id));
            float gold = Player.ResourceManager.Gold;
            int serverGold = ServerResource(server, true);
            obstacle.StartRemove();
            Assert.Equal(gold - obstacle.RemoveCost, Player.ResourceManager.Gold);

            Pass(91);
            TestGame.RunFramesUntil(() => !PlayerRecord(server).Sundries.Exists(r => r.Uid == obstacle.id));
            Assert.Equal(serverGold - obstacle.RemoveCost, ServerResource(server, true));
            Assert.DoesNotContain(obstacle, Player.SundriesManager.SundryList);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
