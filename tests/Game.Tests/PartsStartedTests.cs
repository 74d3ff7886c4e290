using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that a part of the game starts: the idle clock, the player info and its achievements,
/// the debug console, the tutorial's end and the server list (the first start: FirstStartTests).
/// </summary>
public class PartsStartedTests
{
    // Each test starts from no objects, as a new start of the player does.
    public PartsStartedTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    [Fact]
    public void APlayerWhoClicksIsNotShownTheIdleBox()
    {
        GameServer server = TestGame.Boot();
        try
        {
            TestGame.Pass(200);
            ClickPath("UIRoot/Camera/ViewInterface/btnFameInfo");
            ClickPath("UIRoot/Camera/ViewPlayerInfo/btnClose");
            TestGame.Pass(200);
            Frames(10);

            Assert.True(PlayerNetStateManager.getInstance().CheckAlive());
            Assert.Null(GameObject.Find("UIRoot/Camera/MessageBoxOkCancel(Clone)"));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AnAchievementClaimedInThePlayerInfoPaysItsCrystals()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // The first victory, as a won battle unlocks it, then the way home that loads the village
            // (and its achievements from the server) again.
            AchievementManager.Instance.TriggerAchievement(AutoGenerate.Type.TriggerType.BattleWin, 1, "Multiplayer");
            Level home = Level.Instance;
            Level.OnBackHome(false);
            TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance != home && Level.Instance.IsInited());
            int crystal = TestGame.Player.Crystal;
            ClickPath("UIRoot/Camera/ViewInterface/btnFameInfo");
            ClickPath("UIRoot/Camera/ViewPlayerInfo/panelAchievementList/grid/ItemQuestItem(Clone)/BtnClam");

            Assert.Equal(crystal + 10, TestGame.Player.Crystal);
            Assert.Equal(0, AchievementManager.Instance.NoClaimedAchievement);
            TestGame.RunFramesUntil(() => TestGame.PlayerRecord(server).Achievements.Exists(a => a.Claimed)
                && TestGame.PlayerRecord(server).RoleRecord.Crystal == crystal + 10);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheRankBoardsButtonOpensTheArenasTiers()
    {
        GameServer server = TestGame.Boot();
        try
        {
            ClickPath("UIRoot/Camera/ViewInterface/btnRank");
            ClickPath("UIRoot/Camera/ViewRank/PanelRankPlayer/ButtonChallengeDetail");

            ViewRank rank = (ViewRank)UIManager.Instance.GetViewByType(typeof(ViewRank));
            Assert.True(rank.PanelRankChallengeDetail.gameObject.activeInHierarchy);
            Assert.False(rank.PanelRankPlayer.gameObject.activeSelf);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void GmRichTypedOnTheConsoleAddsResources()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int crystal = TestGame.Player.Crystal;
            GameObject input = OpenConsole();

            Assert.True(UICamera.Type(input, "gm rich\n"));
            // An earlier boot's role in this process hears the cheat as well.
            Assert.True(TestGame.Player.Crystal >= crystal + 10000);
        }
        finally
        {
            DebugConsole.IsOpen = false;
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// "gm bagitem 1" on the console puts a potion in the bag here and on the server, and
    /// "gm TestSkip" has the server keep the tutorial finished for the next login.
    /// </summary>
    [Fact]
    public void GmBagitemAndTestSkipOnTheConsoleAreKeptByTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // Only this boot's role hears the cheats, as in a player's process.
            MsgCenter.DebugCenter.ClearListener();
            TestGame.Player.InitDebugCheat();
            ItemBagManager bag = TestGame.Player.ItemBagManager;
            int potions = bag.GetItemCountById(1);
            GameObject input = OpenConsole();

            Assert.True(UICamera.Type(input, "gm bagitem 1\n"));
            Assert.True(UICamera.Type(input, "gm TestSkip\n"));
            TestGame.RunFramesUntil(() => bag.GetItemCountById(1) == potions + 1);
            PlayerVillage record = TestGame.PlayerRecord(server);
            TestGame.RunFramesUntil(() => record.CurrentEvent != null && record.CurrentEvent.FinishEvent == 1);
            Assert.Equal(potions + 1, record.Items.Find(x => x.ItemId == 1).Count);
        }
        finally
        {
            DebugConsole.IsOpen = false;
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheTutorialEndsInTheVillageWithItsGold()
    {
        // A new player's login switches the tutorial on and sends him to the event scene.
        GameServer server = TestGame.Boot(true);
        try
        {
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_006_Event" && Level.Instance != null && Level.Instance.IsInited());
            // The guide's word, then the step that takes the teaching army to its battle.
            ClickPath("UIRoot/Camera/Dialog(Clone)");
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_002" && Level.Instance != null && Level.Instance.IsInited());
            SceneAttack scene = (SceneAttack)Level.Instance.gameScene;
            for (int i = 0; i < 10; i++)
            {
                int dropped = Level.Instance.PlayerRole.Troops.dropedSoldiers.Count;
                scene.SetSelType(UnitManager.SelType.Troop, (int)AutoGenerate.Type.TroopName.Footman);
                scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(14, 0, -14));
                TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Troops.dropedSoldiers.Count > dropped);
            }
            TestGame.RunFramesUntil(() => scene.AttackView.IsBattleEnd());
            Frames(200);
            ClickPath("UIRoot/Camera/ViewBattleEndReport/btnContinue");
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_001" && Level.Instance != null && Level.Instance.IsInited());
            // The day's first login: the login reward's notice view pops up over the village by itself.
            ViewNotice notice = (ViewNotice)UIManager.Instance.GetViewByType(typeof(ViewNotice));
            TestGame.RunFramesUntil(() => notice.gameObject.activeSelf);
            float gold = TestGame.Player.ResourceManager.Gold;
            // The last step points at the shop; its reward ends the tutorial.
            ClickPath("UIRoot/Camera/ViewInterface/btnStore");

            Assert.False(EventManage.Instance.GetEventRun);
            Assert.Equal("ui_001", Application.loadedLevelName);
            Assert.Equal(gold + 100, TestGame.Player.ResourceManager.Gold);
            // What the tutorial held back: the new player's first-start box.
            Assert.NotNull(GameObject.Find("UIRoot/Camera/ViewFirstEnterGame(Clone)"));
            TestGame.RunFramesUntil(() => TestGame.PlayerRecord(server).ResourceProducing.FindAll(
                r => TestGame.Player.BuildingList.Exists(b => b.id == r.Uid && (b is BuildingMain || b is BuildingGoldStorage))).Sum(r => r.Gold) == gold + 100);
        }
        finally
        {
            ConfigManager.Instance.DebugGameEventHelp = false;
            EventManage.Clear();
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AServerListInMaintenanceShowsItsNotice()
    {
        GameServer server = TestGame.Boot();
        try
        {
            // The servers are shut; the next login asks the server list first.
            server.MaintenanceNotice = "Back at noon";
            ConfigManager.Instance.bUseServerList = true;
            Level.OnBackHome(true);
            MessageBoxServerMaintainNotice box = null;
            TestGame.RunFramesUntil(() => (box = (MessageBoxServerMaintainNotice)Object.FindObjectOfType(typeof(MessageBoxServerMaintainNotice))) != null);

            Assert.Equal("Back at noon", box.message.text);
            Assert.Equal("127.0.0.1", ServerUrlHelp.Instance.UrlList[0].url); // the stand-in's list was asked
        }
        finally
        {
            ConfigManager.Instance.bUseServerList = false;
            TestGame.Stop(server);
        }
    }

    private static void ClickPath(string path)
    {
        Frames(10);
        Assert.True(UICamera.Click(GameObject.Find(path)));
        Frames(10);
    }

    /// <summary>
    /// A press in the top-left corner of the map opens the console; its input line.
    /// </summary>
    private static GameObject OpenConsole()
    {
        Input.SetMousePosition(new Vector3(10, 630, 0));
        Input.SetMouseButton(0, true);
        Frames(2);
        Input.SetMouseButton(0, false);
        Frames(2);
        return GameObject.Find("UIRoot/Camera/DebugCheatUi/input");
    }

    private static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            PlayerLoop.RunFrame();
        }
    }
}
