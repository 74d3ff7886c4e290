using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Message;
using UnityEngine;
using Xunit;

// The player's session with the game server: the village's records at login, staying logged in, new
// versions and the debug cheats.
public class SessionTests
{
    public SessionTests()
    {
        UnityEngine.PlayerLoop.Reset();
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

    /// <summary>
    /// The gold and mana the server keeps in the storages' records reach the storages, the role's
    /// totals and the HUD; a mine's record keeps its time, so it has made nothing in the boot.
    /// </summary>
    [Fact]
    public void TheServersStoredGoldAndManaReachTheStoragesAndHud()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            Role role = Level.Instance.PlayerRole;
            BuildingGoldStorage storage = (BuildingGoldStorage)role.GetBuildingByType((int)AutoGenerate.Type.BuildingType.GoldStorage);
            RecordResourceProducingMacro record = village.ResourceProducing.Find(r => r.Uid == storage.id);
            Assert.Equal(1000f, record.Gold);
            Assert.Equal(record.Gold, storage.Gold);
            Assert.Equal(1000, role.ResourceManager.Gold);
            Assert.Equal(1000, role.ResourceManager.Mana);
            GameObject gold = GameObject.Find("UIRoot/Camera/ViewInterface/goldResource/description");
            Assert.Equal("1000", gold.GetComponent<UILabel>().text);
            BuildingGoldMine mine = (BuildingGoldMine)role.GetBuildingByType((int)AutoGenerate.Type.BuildingType.GoldMine);
            Assert.True(RecordManager.Instance().CurrentMapData.resourceProducingRecords.Find(r => r.Uid == mine.id).Gold < 10f);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A storage with no record yet (a new one) writes its mana as the record's Energy, which is
    /// what it reads back.
    /// </summary>
    [Fact]
    public void ManaAddedToAStorageWithoutARecordReadsBackFromItsNewRecord()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingManaStorage storage = (BuildingManaStorage)Level.Instance.PlayerRole.GetBuildingByType((int)AutoGenerate.Type.BuildingType.ManaStorage);
            RecordManager.Instance().CurrentMapData.resourceProducingRecords.RemoveAll(r => r.Uid == storage.id);
            storage.AddMana(100);
            storage.ReadFuncRecord(RecordManager.Instance().CurrentMapData.resourceProducingRecords.Find(r => r.Uid == storage.id));
            Assert.Equal(1100f, storage.Mana);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// Five minutes without an operation bring up the AFK box, whose OK logs in again to the
    /// village; a GcKickOut from the server logs in again as well.
    /// </summary>
    [Fact]
    public void TheAfkBoxAndAKickOutLogInAgainToTheVillage()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int session = MapDataCollection.SessionId;
            PlayerNetStateManager.LastGameOperationiTime -= 301 * 1000;
            MessageBoxOkCancel box = (MessageBoxOkCancel)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.OkCancel);
            TestGame.RunFramesUntil(() => box.IsActive() && box.message.text == Localization.instance.Get("INFO_AFK"));
            Click(box.btnOkCenter.gameObject);
            TestGame.RunFramesUntil(() => MapDataCollection.SessionId != session && Level.Instance != null && Level.Instance.IsInited());
            Assert.False(PlayerNetStateManager.IsInactiveState());

            session = MapDataCollection.SessionId;
            new MsgRetransmission().SendMsg(MessageType.GC_KICK_OUT, new GcKickOut());
            TestGame.RunFramesUntil(() => MapDataCollection.SessionId != session && Level.Instance != null && Level.Instance.IsInited());
            Assert.Equal(1000, Level.Instance.PlayerRole.ResourceManager.Gold);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A login answered WrongVersion shows the new-version box; its OK reads the platform's
    /// download page from the resource files of the server's address, opens it and quits.
    /// </summary>
    [Fact]
    public void AWrongVersionLoginOpensThePlatformsDownloadPageAndQuits()
    {
        GameServer server = TestGame.Boot();
        HttpListener files = new HttpListener();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        try
        {
            new MsgRetransmission().SendMsg(MessageType.GC_LOGIN_RESULT, new GcLoginResult(false, (byte)GcLoginResultEnum.WrongVersion,
                string.Empty, MapDataCollection.PlayerId, MapDataCollection.SessionId, false, string.Empty, new int[0], 0, 0));
            MessageBoxOkCancel box = (MessageBoxOkCancel)MessageBoxManager.Instance.GetMessageBox(MessageBoxManager.MessageBoxType.OkCancel);
            TestGame.RunFramesUntil(() => box.IsActive() && box.message.text == Localization.instance.Get("HINT_SERVER_WRONG_VERSION_CONTENT"));

            files.Prefixes.Add("http://" + ConfigManager.GameServer + "/res/");
            files.Start();
            files.GetContextAsync().ContinueWith(request =>
            {
                HttpListenerContext context = request.Result;
                byte[] page = Encoding.UTF8.GetBytes("{\"urls\":[{\"" + PlatformManager.CurrentPlatform + "\":\"http://127.0.0.1/new\"}]}");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }, TaskContinuationOptions.OnlyOnRanToCompletion);
            Console.SetOut(output);
            Click(box.btnOkCenter.gameObject);
            TestGame.RunFramesUntil(() => PlayerLoop.QuitRequested);
            Assert.Contains("OpenURL: http://127.0.0.1/new", output.ToString());
        }
        finally
        {
            Console.SetOut(console);
            files.Close();
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// "gm rich 500" typed on the debug console gives the player 500 gold, mana and crystals.
    /// </summary>
    [Fact]
    public void TheRichCheatOfTheDebugConsoleAddsGoldManaAndCrystals()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Role role = Level.Instance.PlayerRole;
            int crystal = role.Crystal;
            // The roles of earlier boots in this process still listen, and each would pay the
            // player's crystals again; a player's process has one.
            MsgCenter.DebugCenter.ClearListener();
            role.InitDebugCheat();
            Assert.True(DebugConsole.Execute("gm rich 500"));
            TestGame.RunFramesUntil(() => role.Crystal == crystal + 500);
            Assert.Equal(1500, role.ResourceManager.Gold);
            Assert.Equal(1500, role.ResourceManager.Mana);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A layout placed in the level editor is saved as a map file under the data folder's
    /// Resources/MapData and opened again in place of the buildings then standing.
    /// </summary>
    [Fact]
    public void ALayoutSavedInTheEditorOpensAgainFromItsMapFile()
    {
        Application.dataPath = Path.Combine(Path.GetTempPath(), "editor-" + Guid.NewGuid());
        Scenes.RegisterAll();
        Application.LoadLevel("ui_editor");
        TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance.IsInited());
        Role role = Level.Instance.PlayerRole;
        Vector3 mine = Level.Instance.gameScene.BuildABuilding((int)AutoGenerate.Type.BuildingType.GoldMine, new Vector3(10f, 0f, 10f)).RootPostion;
        Level.Instance.gameScene.BuildABuilding((int)AutoGenerate.Type.BuildingType.Barracks, new Vector3(-10f, 0f, 10f));

        EditorViewSaveWindow save = (EditorViewSaveWindow)UIManager.Instance.GetViewByType(typeof(EditorViewSaveWindow));
        UIManager.Instance.EnterView(typeof(EditorViewSaveWindow));
        // Saved into the folder shown, before any path was submitted.
        save.fileName.text = "test.txt";
        Click(save.btnSave.gameObject);
        Assert.True(File.Exists(Application.dataPath + "/Resources/MapData/test.txt"));

        role.RemoveAllBuilding();
        EditorViewOpenWindow open = (EditorViewOpenWindow)UIManager.Instance.GetViewByType(typeof(EditorViewOpenWindow));
        UIManager.Instance.EnterView(typeof(EditorViewOpenWindow));
        // The path field's caret is its last character.
        open.filePath.text = "MapData|";
        open.gameObject.SendMessage("OnSubmit");
        open.fileName.text = "test.txt";
        Click(open.btnOpen.gameObject);
        Assert.Equal(2, role.BuildingList.Count);
        Assert.Equal(mine, role.GetBuildingByType((int)AutoGenerate.Type.BuildingType.GoldMine).RootPostion);
    }

    /// <summary>
    /// A hero's info that arrives after a new login cleared the village's records, before their
    /// fill, still reaches the player's hero.
    /// </summary>
    [Fact]
    public void HeroInfoBetweenALoginsClearAndItsFillReachesTheHero()
    {
        GameServer server = TestGame.Boot();
        try
        {
            HeroInfo hero = Level.Instance.PlayerRole.HeroInfoList[0];
            RecordHeroInfoMacro macro = new RecordHeroInfoMacro();
            hero.CopyTo(macro);
            macro.CurrentExp = hero.CurrentExp + 1;
            RecordManager.Instance().CurrentMapData.Clear();
            RecordManager.Instance().OnReceiveHeroInfo(new GcRecordHeroInfo(macro));
            Assert.Equal(macro.CurrentExp, hero.CurrentExp);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
