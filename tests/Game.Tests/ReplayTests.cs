using System.Collections.Generic;
using System.Reflection;
using MelnoRel.Replays;
using Message;
using UnityEngine;
using Xunit;

// Replays, battle logs, visits and the arena, from the booted village.
public class ReplayTests
{
    // Each test starts from no objects, as a new start of the player does.
    public ReplayTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// A replay as a battle writes it, with the player's own village as the defender: two troop
    /// types dropped, the hero dropped and an attack.
    /// </summary>
    private static byte[] WriteReplay(float begin, float end)
    {
        Role village = Level.Instance.PlayerRole;
        Replay replay = new Replay(village, village);
        replay.beginTime = begin;
        replay.endTime = end;
        replay.AddOp(new ReplayOp(OpType.DropSoldier, new Vector3(2.5f, 0f, 3f), begin + 1f, 1));
        replay.AddOp(new ReplayOp(OpType.DropSoldier, new Vector3(3f, 0f, 2.5f), begin + 2f, 2));
        replay.AddOp(new ReplayOp(OpType.DropHero, new Vector3(2f, 0f, 4f), begin + 2.5f, village.CurActiveHeroInfo().HeroName));
        replay.AddOp(new ReplayOp(OpType.AttackTarget, new Vector3(20f, 0f, 20f), begin + 3f, 1, 2));
        BattleReport report = new BattleReport();
        report.dropedTroopInfo = new List<DropedTroopInfo> { new DropedTroopInfo(1, 5, 1), new DropedTroopInfo(2, 3, 1) };
        return replay.GetReplayOpDatas(report, village.CurActiveHeroInfo(), null);
    }

    private static List<T> Records<T>(ReplaySaveLoad reader, string field)
    {
        return (List<T>)typeof(ReplaySaveLoad).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reader);
    }

    /// <summary>
    /// The blob a battle writes reads back through the replay's own reader with the same content:
    /// times, scene, the defender's buildings, adornings and obstacles, troops, hero and ops.
    /// </summary>
    [Fact]
    public void AReplayReadsBackAsTheBattleWroteIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Role village = Level.Instance.PlayerRole;
            ConfigManager.TimeScene scene = ConfigManager.Instance.NowScene;
            ConfigManager.Instance.NowScene = ConfigManager.TimeScene.Night;
            byte[] blob = WriteReplay(10f, 190f);
            ConfigManager.Instance.NowScene = scene;

            ReplaySaveLoad reader = new ReplaySaveLoad(village, village);
            reader.FillOpDatas(blob);

            Assert.False(reader.IsVersionWrong);
            Assert.Equal(10f, reader.beginTime);
            Assert.Equal(190f, reader.endTime);
            Assert.Equal(ConfigManager.TimeScene.Night, reader.timeScene);
            List<DropedTroopInfo> troops = reader.troops.GetTroopInfos();
            Assert.Equal(new[] { "1:5:1", "2:3:1" }, troops.ConvertAll(t => t.type + ":" + t.number + ":" + t.lv));
            Assert.Equal(village.CurActiveHeroInfo().HeroName, reader.troops.GetHeroInfo().HeroName);
            Assert.Equal(village.CurActiveHeroInfo().Level, reader.troops.GetHeroInfo().Level);
            ReplayOp[] ops = reader.opQueue.ToArray();
            Assert.Equal(4, ops.Length);
            Assert.Equal(OpType.AttackTarget, ops[3].op);
            Assert.Equal(new Vector3(20f, 0f, 20f), ops[3].pos);
            Assert.Equal(13f, ops[3].time);
            Assert.Equal(1, ops[3].subType);
            Assert.Equal(2, ops[3].param);
            // Written again from what was read, the record is the same to the byte: the defender's
            // layout came back whole.
            ConfigManager.Instance.NowScene = ConfigManager.TimeScene.Night;
            Assert.Equal(FillZipTool.UnZipBytes(blob, "OPS"), FillZipTool.UnZipBytes(reader.GetOpDatas(), "OPS"));
            ConfigManager.Instance.NowScene = scene;
            Assert.Equal(village.BuildingList.ConvertAll(b => b.id + ":" + b.BuildingType + ":" + b.BuildingLevel),
                Records<RecordBuildingInfoMacro>(reader, "_buildingRecords").ConvertAll(r => r.Uid + ":" + r.BuildingType + ":" + r.Level));
            Assert.Equal(village.AdorningManager.AdorningList.Count, Records<RecordAdorningMacro>(reader, "_adorningRecords").Count);
            Assert.Equal(village.SundriesManager.SundryList.Count, Records<RecordSundryMacro>(reader, "_sundryRecords").Count);
            Assert.NotEmpty(village.AdorningManager.AdorningList);
            Assert.NotEmpty(village.SundriesManager.SundryList);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The neighbour the server seeds logs in and reports an attack on the player's village with
    /// the given replay, as the neighbour's own client would; gives the battle's id.
    /// </summary>
    private static short NeighbourAttacks(GameServer server, byte[] replay, int gold, out long neighbourId, DropedHeroInfoMacro hero = null)
    {
        List<AbstractNetMessage> login = server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, "0", "Neighbour", string.Empty, 0) });
        GcLoginResult result = (GcLoginResult)login[0];
        List<AbstractNetMessage> target = server.Game.Process(result.SessionId, new List<AbstractNetMessage> { new CgAttackAppointTarget(result.PlayerId, MapDataCollection.PlayerId) });
        short battleId = ((GcAttackTargetInfo)target[0]).BattleId;
        neighbourId = result.PlayerId;
        BattleReportMacro report = new BattleReportMacro(true, 0.5f, gold, 20, 0, null, hero, false, null, 1, false, 0, 0);
        server.Game.Process(result.SessionId, new List<AbstractNetMessage> { new CgReportBattle(result.PlayerId, MapDataCollection.PlayerId, battleId, 0, -1, report, replay, 180) });
        return battleId;
    }

    /// <summary>
    /// The replay button of a defence log fetches the battle's replay from the server; the
    /// replay scene builds the village it was fought on, drops the recorded troops and plays to
    /// the end, where its button offers to play again.
    /// </summary>
    [Fact]
    public void AReplayFetchedFromTheServerPlaysInTheReplayScene()
    {
        GameServer server = TestGame.Boot();
        try
        {
            List<string> layout = Level.Instance.PlayerRole.BuildingList.ConvertAll(b => b.id + ":" + b.BuildingType);
            long neighbourId;
            short battleId = NeighbourAttacks(server, WriteReplay(0f, 6f), 100, out neighbourId);

            int errors = PlayerLoop.Errors.Count;
            BattleLogManager.Instance.SendGetBattleReplay(battleId);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_003" && ((SceneReplay)Level.Instance.gameScene).Replay != null);
            Replay replay = ((SceneReplay)Level.Instance.gameScene).Replay;
            Assert.Equal(layout, Level.Instance.DefendRole.BuildingList.ConvertAll(b => b.id + ":" + b.BuildingType));
            ReplayViewInterface view = (ReplayViewInterface)Level.Instance.interfaceView;
            TestGame.RunFramesUntil(() => replay.IsPlay());
            TestGame.RunFramesUntil(() => !replay.IsPlay() && view.xType.text == Localization.instance.Get("REPLAY_PLAYAGAIN"));
            Assert.Equal(2, Level.Instance.AttackRole.Troops.dropedSoldiers.Count);
            Assert.NotNull(Level.Instance.AttackRole.Troops.dropedHero);
            // The replay's view ran every frame without a fault.
            Assert.DoesNotContain(PlayerLoop.Errors.GetRange(errors, PlayerLoop.Errors.Count - errors), e => e.StackTrace.Contains("ReplayViewInterface"));

            // Play again loads the replay scene anew and plays the same battle.
            UICamera.Click(view.btnX.gameObject);
            TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance.gameScene is SceneReplay
                && ((SceneReplay)Level.Instance.gameScene).Replay != null && ((SceneReplay)Level.Instance.gameScene).Replay != replay
                && ((SceneReplay)Level.Instance.gameScene).Replay.IsPlay());
            TestGame.RunFramesUntil(() => Level.Instance.AttackRole.Troops.dropedSoldiers.Count == 2);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
    /// <summary>
    /// The battle log lists the defence the server holds for the player, and the visit
    /// button of its row shows the attacker's village, as the server keeps it.
    /// </summary>
    [Fact]
    public void TheBattleLogListsTheServersDefenceAndVisitShowsTheAttackersVillage()
    {
        GameServer server = TestGame.Boot();
        try
        {
            long neighbourId;
            NeighbourAttacks(server, WriteReplay(0f, 6f), 120, out neighbourId);
            // The neighbour's village differs from the player's: it has no worker shack.
            List<RecordBuildingInfoMacro> neighbourVillage = server.Game.FindPlayer(neighbourId).Buildings;
            neighbourVillage.RemoveAt(neighbourVillage.Count - 1);
            BattleLogManager.Instance.RequestBattleLogs();
            TestGame.RunFramesUntil(() => BattleLogManager.Instance.GetBattleReportLogs().Count == 1);

            ViewBattleLog view = (ViewBattleLog)UIManager.Instance.GetViewByType(typeof(ViewBattleLog));
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnBattleLog"));
            TestGame.RunFramesUntil(() => view.panelBattleLogList.GetItemButtons.Count == 1);
            ItemMsgBattleLogInfo row = (ItemMsgBattleLogInfo)view.panelBattleLogList.GetItemButtons[0];
            Assert.Equal("120", row.gold.text);
            Assert.Contains("Neighbour", row.attackerName.text);
            Assert.True(row.btnReplay.gameObject.activeSelf);
            // Handed out once, the defence is read: the next listing counts it no more.
            Assert.False(BattleLogManager.Instance.GetBattleReportLogs()[0].bRead);
            BattleLogManager.Instance.RequestBattleLogs();
            TestGame.RunFramesUntil(() => BattleLogManager.Instance.GetBattleReportLogs()[0].bRead);

            UICamera.Click(row.gameObject);
            TestGame.RunFramesUntil(() => view.panelBattleLogList.ButtonEye.gameObject.activeSelf);
            UICamera.Click(view.panelBattleLogList.ButtonEye.gameObject);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_005" && Level.Instance.IsInited());
            Assert.Equal(neighbourVillage.ConvertAll(b => b.Uid + ":" + b.BuildingType),
                Level.Instance.DefendRole.BuildingList.ConvertAll(b => b.id + ":" + b.BuildingType));
            ViewOtherPlayerInterface visit = (ViewOtherPlayerInterface)Level.Instance.interfaceView;
            Assert.Contains("Neighbour", visit.playerName.text);
            Assert.Equal("2", visit.playerLv.text);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// Revenge: the revenge button of the neighbour's defence attacks the neighbour; once
    /// its report is in, the defence, listed again as at the next start, offers revenge no more.
    /// </summary>
    [Fact]
    public void ARevengeTakenIsNotOfferedAgain()
    {
        GameServer server = TestGame.Boot();
        try
        {
            long neighbourId;
            NeighbourAttacks(server, WriteReplay(0f, 6f), 100, out neighbourId);
            BattleLogManager.Instance.RequestBattleLogs();
            TestGame.RunFramesUntil(() => BattleLogManager.Instance.GetBattleReportLogs().Count == 1);
            ViewBattleLog view = (ViewBattleLog)UIManager.Instance.GetViewByType(typeof(ViewBattleLog));
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnBattleLog"));
            TestGame.RunFramesUntil(() => view.panelBattleLogList.GetItemButtons.Count == 1);
            ItemMsgBattleLogInfo row = (ItemMsgBattleLogInfo)view.panelBattleLogList.GetItemButtons[0];
            Assert.True(row.btnRevenge.gameObject.activeSelf);

            UICamera.Click(row.btnRevenge.gameObject);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_002" && Level.Instance != null && Level.Instance.IsInited());
            Assert.Equal(neighbourId, BattleLogManager.Instance.DefenderUid);
            SceneAttack scene = (SceneAttack)Level.Instance.gameScene;
            scene.SetSelType(UnitManager.SelType.Troop, (int)AutoGenerate.Type.TroopName.Footman);
            scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(2f, 0f, 2f));
            TestGame.RunFramesUntil(() => scene.AttackView.IsBattleStart());
            scene.AttackView.OnSurrenderConfirm(0);
            TestGame.RunFramesUntil(() => UIManager.Instance.GetViewByType(typeof(ViewBattleEndReport)).gameObject.activeInHierarchy
                && NetMessageCenter.Instance.IsAllMsgReceived());

            BattleLogManager.Instance.RequestBattleLogs();
            TestGame.RunFramesUntil(() => !BattleLogManager.Instance.GetBattleReportLogs()[0].bCanRevenge);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The player's village gets an arena, on the server and on the screen; the arena tapped, its
    /// tool bar's challenge button opens the arena battle on the target the server found.
    /// </summary>
    static PlayerVillage ChallengeFromTheArena(GameServer server)
    {
        PlayerVillage player = server.Game.FindPlayer(MapDataCollection.PlayerId);
        player.AddBuilding((byte)AutoGenerate.Type.BuildingType.Arena, 1, 32f, 20f);
        BuildingBase arena = Level.Instance.gameScene.BuildABuilding(player.Buildings[player.Buildings.Count - 1]);
        PanelBuildingFuncToolBar toolBar = ((ViewInterface)Level.Instance.interfaceView).buildingFuncToolBar;
        arena.OnSelect();
        ItemFuncToolBtn challenge = null;
        TestGame.RunFramesUntil(() => (challenge = (ItemFuncToolBtn)toolBar.GetItemButtons.Find(b => b.gameObject.activeSelf
            && ((ItemFuncToolBtn)b).funcName.text == Localization.instance.Get("CHALLENGE_START"))) != null);
        UICamera.Click(challenge.btn.gameObject);
        TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_challenge" && Level.Instance != null && Level.Instance.IsInited());
        return server.Game.FindPlayer(BattleLogManager.Instance.DefenderUid);
    }

    /// <summary>
    /// The arena's challenge button finds a target on the server and the arena battle
    /// opens on the target's village; a footman dropped and the surrender send the challenge's
    /// report, which spends one of the player's challenges on the server.
    /// </summary>
    [Fact]
    public void AnArenaChallengeFightsTheServersTargetSpendsAChallengeAndOpensItsReport()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage player = server.Game.FindPlayer(MapDataCollection.PlayerId);
            int challenges = player.ChallengeCount;
            PlayerVillage target = ChallengeFromTheArena(server);
            Assert.Equal(LevelStageConfig.PvpMode.Challenge, LevelStageConfig.pvpMode);
            Assert.NotEqual(MapDataCollection.PlayerId, target.PlayerId);
            Assert.Equal(target.Buildings.ConvertAll(b => b.Uid + ":" + b.BuildingType),
                Level.Instance.DefendRole.BuildingList.ConvertAll(b => b.id + ":" + b.BuildingType));

            SceneAttack scene = (SceneAttack)Level.Instance.gameScene;
            scene.SetSelType(UnitManager.SelType.Troop, (int)AutoGenerate.Type.TroopName.Footman);
            scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(2f, 0f, 2f));
            TestGame.RunFramesUntil(() => scene.AttackView.IsBattleStart());
            scene.AttackView.OnSurrenderConfirm(0);
            TestGame.RunFramesUntil(() => player.ChallengeCount == challenges - 1);
            // The arena's own report opens over the battle.
            ViewBattleEndReportChallenge report = (ViewBattleEndReportChallenge)UIManager.Instance.GetViewByType(typeof(ViewBattleEndReportChallenge));
            TestGame.RunFramesUntil(() => report.gameObject.activeInHierarchy);
            // Lost at 0%: the report shows the loss's fame, negative; the defender keeps the won
            // defence's fame, where the HUD and the rank board read it.
            Assert.Equal(Localization.instance.Get("CHALLENGE_RESULT_LOSE"), report.title.text);
            TestGame.RunFramesUntil(() => report.fame.text == "-5");
            Assert.Equal(BattleLogManager.AdjustDefenderWinFame(BattleLogManager.Instance.Fame_def_win, 0), target.Fame);
            Assert.Equal(target.Fame, target.RoleRecord.PlayerFame);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// An arena challenge that destroys the whole village is a win (the table's destroy
    /// target is all of it): the report says so, and the server keeps the won fame for the
    /// attacker's next login and takes the lost defence's from the target.
    /// </summary>
    [Fact]
    public void AnArenaWonAtAHundredPercentIsAWinWhoseFameIsKept()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage player = server.Game.FindPlayer(MapDataCollection.PlayerId);
            PlayerVillage target = ChallengeFromTheArena(server);

            // The camp's footmen and snipers dropped around the village knock all of it down.
            SceneAttack scene = (SceneAttack)Level.Instance.gameScene;
            Vector3[] around = { new Vector3(2f, 0f, 2f), new Vector3(62f, 0f, 2f), new Vector3(2f, 0f, 40f), new Vector3(62f, 0f, 40f), new Vector3(32f, 0f, 2f) };
            for (int i = 0; i < 15; i++)
            {
                scene.SetSelType(UnitManager.SelType.Troop, (int)(i < 10 ? AutoGenerate.Type.TroopName.Footman : AutoGenerate.Type.TroopName.Sniper));
                scene.sceneMap.screenDrag.touchEndCallBack(around[i % 5]);
                PlayerLoop.RunFrame();
            }
            TestGame.RunFramesUntil(() => Level.Instance.DefendRole.BuildingTotalDamagePercent() >= 1f);
            scene.AttackView.OnSurrenderConfirm(0);
            ViewBattleEndReportChallenge report = (ViewBattleEndReportChallenge)UIManager.Instance.GetViewByType(typeof(ViewBattleEndReportChallenge));
            TestGame.RunFramesUntil(() => report.gameObject.activeInHierarchy);
            Assert.Equal(Localization.instance.Get("CHALLENGE_RESULT_WIN"), report.title.text);
            TestGame.RunFramesUntil(() => player.Fame == BattleLogManager.Instance.Fame_atk_win);
            Assert.Equal(BattleLogManager.Instance.Fame_def_lose, target.Fame);
            Assert.Equal(player.Fame, ((GcAllInfo)TestGame.Relogin(server)[1]).RoleRecord.PlayerFame);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The battle log and the replay for the arena: the neighbour's challenge on the player's village is listed
    /// in the battle log's challenge tab, and the row's replay button plays it in the replay scene.
    /// </summary>
    [Fact]
    public void TheChallengeTabListsTheNeighboursChallengeAndItsReplayPlays()
    {
        GameServer server = TestGame.Boot();
        try
        {
            GcLoginResult neighbour = (GcLoginResult)server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, "0", "Neighbour", string.Empty, 0) })[0];
            GcChallengeTargetInfo target = (GcChallengeTargetInfo)server.Game.Process(neighbour.SessionId,
                new List<AbstractNetMessage> { new CgGmChallengeById(neighbour.PlayerId, MapDataCollection.PlayerId) })[0];
            ChallengeReportMacro report = new ChallengeReportMacro(true, 0.5f, null, null, false, 0, 0);
            server.Game.Process(neighbour.SessionId, new List<AbstractNetMessage> {
                new CgReportChallenge(neighbour.PlayerId, MapDataCollection.PlayerId, target.BattleId, report, WriteReplay(0f, 6f), 180) });
            BattleLogManager.Instance.RequestBattleLogs();
            TestGame.RunFramesUntil(() => BattleLogManager.Instance.GetChallengeReportLogs().Count == 1);

            ViewBattleLog view = (ViewBattleLog)UIManager.Instance.GetViewByType(typeof(ViewBattleLog));
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnBattleLog"));
            TestGame.RunFramesUntil(() => view.btnChallengeLog.gameObject.activeInHierarchy);
            UICamera.Click(view.btnChallengeLog.gameObject);
            TestGame.RunFramesUntil(() => view.panelChallengeLogList.GetItemButtons.Count == 1);
            ItemMsgChallengeLogInfo row = (ItemMsgChallengeLogInfo)view.panelChallengeLogList.GetItemButtons[0];
            Assert.Contains("Neighbour", row.attackerName.text);

            UICamera.Click(row.btnReplay.gameObject);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_003" && ((SceneReplay)Level.Instance.gameScene).Replay != null
                && ((SceneReplay)Level.Instance.gameScene).Replay.IsPlay());
            TestGame.RunFramesUntil(() => Level.Instance.AttackRole.Troops.dropedSoldiers.Count == 2);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The hero of a challenge's replay wears the rune slots its own log gives, not those of the
    /// defence replayed before it.
    /// </summary>
    [Fact]
    public void AChallengeReplaysHeroTakesTheRuneSlotsOfItsOwnLog()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int heroType = Level.Instance.PlayerRole.CurActiveHeroInfo().HeroName;
            long neighbourId;
            short battleId = NeighbourAttacks(server, WriteReplay(0f, 6f), 100, out neighbourId,
                new DropedHeroInfoMacro(heroType, 1, 0, 100, null, 0, new[] { new HeroSlotInfoMarco(1, true, 7) }));
            GcLoginResult neighbour = (GcLoginResult)server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, "0", "Neighbour", string.Empty, 0) })[0];
            GcChallengeTargetInfo target = (GcChallengeTargetInfo)server.Game.Process(neighbour.SessionId,
                new List<AbstractNetMessage> { new CgGmChallengeById(neighbour.PlayerId, MapDataCollection.PlayerId) })[0];
            ChallengeReportMacro report = new ChallengeReportMacro(true, 0.5f, null,
                new DropedHeroInfoMacro(heroType, 1, 0, 100, null, 0, new[] { new HeroSlotInfoMarco(2, true, 9) }), false, 0, 0);
            server.Game.Process(neighbour.SessionId, new List<AbstractNetMessage> {
                new CgReportChallenge(neighbour.PlayerId, MapDataCollection.PlayerId, target.BattleId, report, WriteReplay(0f, 6f), 180) });
            BattleLogManager.Instance.RequestBattleLogs();
            TestGame.RunFramesUntil(() => BattleLogManager.Instance.GetChallengeReportLogs().Count == 1);

            BattleLogManager.Instance.SendGetBattleReplay(battleId);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_003" && Level.Instance.IsInited()
                && ((SceneReplay)Level.Instance.gameScene).Replay != null);
            Replay defence = ((SceneReplay)Level.Instance.gameScene).Replay;
            Assert.Equal(new[] { "1:7" }, Level.Instance.AttackRole.Troops.GetHeroInfo().heroSlotInfoList.ConvertAll(s => s.SlotId + ":" + s.RuneIdEquiped));

            BattleLogManager.Instance.SendGetChallengeReplay(target.BattleId);
            TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance.IsInited() && Level.Instance.gameScene is SceneReplay
                && ((SceneReplay)Level.Instance.gameScene).Replay != null && ((SceneReplay)Level.Instance.gameScene).Replay != defence);
            Assert.Equal(new[] { "2:9" }, Level.Instance.AttackRole.Troops.GetHeroInfo().heroSlotInfoList.ConvertAll(s => s.SlotId + ":" + s.RuneIdEquiped));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
