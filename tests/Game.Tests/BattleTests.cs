using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle as the player fights it: from the village's attack button to the battle scene, troops
/// dropped with a tap, the units' own AI on the nav mesh, and the report the server keeps.
/// </summary>
public class BattleTests
{
    public BattleTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// The village's attack button, then the stage menu's button, until the battle scene runs.
    /// </summary>
    static SceneAttack EnterBattle(string button)
    {
        UICamera.Click(GameObject.Find("UIRoot/Camera/ViewInterface/btnAttack"));
        TestGame.RunFramesUntil(() => GameObject.Find("UIRoot/Camera/ViewStageMenu/" + button) != null);
        UICamera.Click(GameObject.Find("UIRoot/Camera/ViewStageMenu/" + button));
        TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_002" && Level.Instance != null && Level.Instance.IsInited());
        return (SceneAttack)Level.Instance.gameScene;
    }

    /// <summary>
    /// The troop button's selection, then a tap on the ground where the troop lands.
    /// </summary>
    static Soldier Drop(SceneAttack scene, TroopName troop, Vector3 pos)
    {
        int dropped = Level.Instance.PlayerRole.Troops.dropedSoldiers.Count;
        scene.SetSelType(UnitManager.SelType.Troop, (int)troop);
        scene.sceneMap.screenDrag.touchEndCallBack(pos);
        TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Troops.dropedSoldiers.Count > dropped);
        return Level.Instance.PlayerRole.Troops.dropedSoldiers.Last();
    }

    /// <summary>
    /// The defender's own client asks the server for its defence log.
    /// </summary>
    static List<AbstractNetMessage> AskAsDefender(GameServer server, AbstractNetMessage request)
    {
        CgLoginByToken login = (CgLoginByToken)MessageFactory.NewMessage(MessageType.CG_LOGIN_BY_TOKEN);
        login.PgId = server.Game.FindPlayer(BattleLogManager.Instance.DefenderUid).PgId;
        int session = ((GcLoginResult)server.Game.Process(0, new List<AbstractNetMessage> { login })[0]).SessionId;
        return server.Game.Process(session, new List<AbstractNetMessage> { request });
    }

    /// <summary>
    /// The footmen the server's record of the player's camps holds.
    /// </summary>
    static int Footmen(GameServer server)
    {
        int footmen = 0;
        foreach (RecordTroopProducedMacro camp in TestGame.PlayerRecord(server).TroopProduced)
        {
            for (int i = 0; i < camp.TroopTypeList.Length; i++)
            {
                footmen += camp.TroopTypeList[i].Value == (int)TroopName.Footman ? camp.TroopNumList[i].Value : 0;
            }
        }
        return footmen;
    }

    /// <summary>
    /// A searched player's village is attacked, the search paid on the server as on the
    /// HUD; a footman dropped beside the worker shack walks to it and knocks it down; the surrender
    /// ends the battle and its report, with the replay, is kept by the server as the defender's log,
    /// and the footman has left the attacker's camp there.
    /// </summary>
    [Fact]
    public void DroppedSoldierDestroysABuildingAndTheReportReachesTheDefendersLog()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int gold = TestGame.Player.ResourceManager.Gold;
            int footmen = Footmen(server);
            SceneAttack scene = EnterBattle("FindButton");
            Assert.Equal(gold - BattleLogManager.GetMatchCost(), Level.Instance.PlayerRole.ResourceManager.Gold);
            Assert.Equal(gold - BattleLogManager.GetMatchCost(), TestGame.ServerResource(server, true));
            BuildingBase shack = Level.Instance.DefendRole.BuildingList.First(b => b.BuildingType == (int)BuildingType.WorkerShack);

            Soldier footman = Drop(scene, TroopName.Footman, shack.Position + new Vector3(14, 0, 14));
            Assert.True(scene.AttackView.IsBattleStart());
            TestGame.RunFramesUntil(() => shack.IsDestroyed());
            Assert.True((footman.Position - shack.Position).magnitude < 5f);

            short battleId = BattleLogManager.Instance.BattleId;
            scene.AttackView.OnSurrenderConfirm(0);
            TestGame.RunFramesUntil(() => AskAsDefender(server, MessageFactory.NewMessage(MessageType.CG_REQUEST_BATTLE_LOGS)).OfType<GcRefreshBattleReportLog>().Single().BattleReportLogList.Length > 0);

            BattleReportLogMacro log = AskAsDefender(server, MessageFactory.NewMessage(MessageType.CG_REQUEST_BATTLE_LOGS))
                .OfType<GcRefreshBattleReportLog>().Single().BattleReportLogList.Single();
            Assert.Equal(battleId, log.BattleId);
            Assert.Equal(MapDataCollection.PlayerId, log.AttackerId);
            Assert.Equal(0f, log.Report.BuildingList.Single(b => b.Uid == shack.id).CurHp);
            // The footman's blows, all the shack's hit points at least, are the report's damage; none is the hero's.
            Assert.True(log.Report.TotalDamage >= shack.HpMax);
            Assert.Equal(0f, log.Report.HeroDamage);
            Assert.Equal(1, log.Report.DropedTroopInfoList.Single(t => t.Type == (int)TroopName.Footman).Number);
            CgGetBattleReplay replay = (CgGetBattleReplay)MessageFactory.NewMessage(MessageType.CG_GET_BATTLE_REPLAY);
            replay.Uid = battleId;
            Assert.NotEmpty(AskAsDefender(server, replay).OfType<GcBattleReplay>().Single().OpData);
            Assert.Equal(footmen - 1, Footmen(server));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A searched village's loot ceilings, taken as the raid starts, are the loot its storages
    /// offer, as the attack view shows it.
    /// </summary>
    [Fact]
    public void ARaidsLootCeilingsAreTheLootTheAttackViewShowsAtItsStart()
    {
        GameServer server = TestGame.Boot();
        try
        {
            EnterBattle("FindButton");
            ResourceManager loot = Level.Instance.DefendRole.ResourceManager;
            TestGame.RunFramesUntil(() => GameObject.Find("UIRoot/Camera/AttackViewInterface/availableLootGold").GetComponent<UILabel>().text != "0");
            Assert.Equal(GameObject.Find("UIRoot/Camera/AttackViewInterface/availableLootGold").GetComponent<UILabel>().text, loot.AvaiableLootGoldCeiling.ToString());
            Assert.Equal(GameObject.Find("UIRoot/Camera/AttackViewInterface/availableLootMana").GetComponent<UILabel>().text, loot.AvaiableLootManaCeiling.ToString());
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The arena's challenge button opens the arena battle; the challenge's report, built once a
    /// footman is down, gives the defender's lost fame as the server set it, not the attacker's.
    /// </summary>
    [Fact]
    public void AnArenaChallengesReportGivesTheDefendersOwnLostFame()
    {
        GameServer server = TestGame.Boot();
        try
        {
            PlayerVillage player = server.Game.FindPlayer(MapDataCollection.PlayerId);
            player.AddBuilding((byte)BuildingType.Arena, 1, 32f, 20f);
            BuildingBase arena = Level.Instance.gameScene.BuildABuilding(player.Buildings[player.Buildings.Count - 1]);
            PanelBuildingFuncToolBar toolBar = ((ViewInterface)Level.Instance.interfaceView).buildingFuncToolBar;
            arena.OnSelect();
            ItemFuncToolBtn challenge = null;
            TestGame.RunFramesUntil(() => (challenge = (ItemFuncToolBtn)toolBar.GetItemButtons.Find(b => b.gameObject.activeSelf
                && ((ItemFuncToolBtn)b).funcName.text == Localization.instance.Get("CHALLENGE_START"))) != null);
            UICamera.Click(challenge.btn.gameObject);
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_challenge" && Level.Instance != null && Level.Instance.IsInited());

            SceneAttack scene = (SceneAttack)Level.Instance.gameScene;
            Drop(scene, TroopName.Footman, new Vector3(2f, 0f, 2f));
            Assert.NotEqual(BattleLogManager.Instance.Fame_atk_lose, BattleLogManager.Instance.Fame_def_lose);
            Assert.Equal(BattleLogManager.Instance.Fame_def_lose, scene.CaculateChallengeGameReport().Fame_def_lost);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The searched village's town hall, knocked down, drops the potion its drop rule gives
    /// into the attack HUD's bag; the battle won, the drop list shows it, and keeping it puts it in
    /// the bag here and on the server.
    /// </summary>
    [Fact]
    public void ATownHallKnockedDownInAWonBattleDropsItsPotionIntoTheBag()
    {
        GameServer server = TestGame.Boot();
        try
        {
            int potions = TestGame.Player.ItemBagManager.GetItemCountById(1);
            SceneAttack scene = EnterBattle("FindButton");
            BuildingBase hall = Level.Instance.DefendRole.BuildingMain;
            for (int i = 0; i < 10; i++)
            {
                Drop(scene, TroopName.Footman, hall.Position + new Vector3(14, 0, 0));
            }
            TestGame.RunFramesUntil(() => hall.IsDestroyed());
            // The footmen may take the other buildings first: the hall, falling last, ends the battle
            // at 100%, and the end report takes the attack HUD's place before its bag count is read.
            TestGame.RunFramesUntil(() => scene.AttackView.IsBattleEnd()
                || GameObject.Find("UIRoot/Camera/AttackViewInterface/bagItemCount").GetComponent<UILabel>().text == "1");

            Assert.Contains(BattleLogManager.Instance.battleDropedManager.GetBattleDropItems(), d => d.belongBuildingUid == hall.id);
            if (!scene.AttackView.IsBattleEnd())
            {
                scene.AttackView.OnSurrenderConfirm(0);
            }
            TestGame.RunFramesUntil(() => BattleLogManager.Instance.battleDropedManager.GetDropedItems().Count == 1);
            for (int i = 0; i < 200; i++)
            {
                PlayerLoop.RunFrame();
            }
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewBattleEndReport/btnContinue"));
            TestGame.RunFramesUntil(() => GameObject.Find("UIRoot/Camera/ViewDropList/btnStorageAll") != null);
            UICamera.Click(GameObject.Find("UIRoot/Camera/ViewDropList/btnStorageAll"));
            TestGame.RunFramesUntil(() => Application.loadedLevelName == "ui_001" && Level.Instance.IsInited()
                && TestGame.Player.ItemBagManager.GetItemCountById(1) == potions + 1);
            Assert.Equal(potions + 1, TestGame.PlayerRecord(server).Items.Find(x => x.ItemId == 1).Count);
            Assert.Empty(TestGame.PlayerRecord(server).UntreatedItems);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The stage button plays the first stage on its map file; footmen take the town hall and
    /// half the village, and the surrender ends it with two stars (half and the hall), which the
    /// server keeps for the next login.
    /// </summary>
    [Fact]
    public void StageBattleOnItsMapEndsWithItsStarsKeptByTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            SceneAttack scene = EnterBattle("StageButton");
            Assert.Equal(new[] { 1, 4, 5, 6, 12 }, Level.Instance.DefendRole.BuildingList.Select(b => b.BuildingType).OrderBy(t => t));

            for (int i = 0; i < 6; i++)
            {
                Drop(scene, TroopName.Footman, new Vector3(14 + i, 0, -14));
            }
            TestGame.RunFramesUntil(() => Level.Instance.DefendRole.BuildingMain.IsDestroyed()
                && Level.Instance.DefendRole.BuildingTotalDamagePercent() >= 0.5f);
            int stage = LevelStageConfig.AttackMapID;
            int footmen = Footmen(server);
            int gold = TestGame.ServerResource(server, true);
            int looted = (int)Level.Instance.DefendRole.ResourceManager.LootedGold;
            scene.AttackView.OnSurrenderConfirm(0);

            // The stage's result: its loot reaches the server's storages and the footmen leave the camps.
            PlayerVillage player = server.Game.FindPlayer(MapDataCollection.PlayerId);
            TestGame.RunFramesUntil(() => Footmen(server) == footmen - 6);
            Assert.Equal(gold + looted, TestGame.ServerResource(server, true));
            TestGame.RunFramesUntil(() => player.RoleRecord.StageLevelInfoList.Length > 0);
            RecordStageLevelInfoMacro record = player.RoleRecord.StageLevelInfoList.Single();
            Assert.Equal(stage, record.Uid);
            Assert.Equal(2, record.StarNumber);
            Assert.True(record.IsFinish);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The hero ordered to walk while the nav mesh is rebuilt after a wall fell walks there once the
    /// rebuild is over.
    /// </summary>
    [Fact]
    public void AHeroOrderGivenWhileTheNavMeshIsRebuiltIsCarriedOutAfterIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            SceneAttack scene = EnterBattle("StageButton");
            scene.SetSelType(UnitManager.SelType.Hero, (int)HeroName.Swordman);
            scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(14, 0, -14));
            TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Troops.dropedHero != null);
            HeroBase swordman = Level.Instance.PlayerRole.Troops.dropedHero;

            Vector3 dest = new Vector3(14, 0, -8);
            // A wall's fall starts the rebuild; the ground tap's order, as the scene gives it.
            scene.bUpdateWallLinkedBuilding = true;
            swordman.controllerHero.CurrentCommandParm.destPoint = dest;
            swordman.controller.Command((int)ControllerHero.CommandType.MoveTo);
            TestGame.RunFramesUntil(() => (swordman.Position - dest).magnitude < 1f);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// A hired hunter dropped in the stage calls its boar with its first skill: the pet comes out by
    /// its owner, attacks, and takes its owner's target as its own while staying near it.
    /// </summary>
    /// <summary>
    /// The swordman's skill button selects his energy wave, which the next tap aims and casts; his
    /// command is cast on the defence building tapped, and the footmen go for it until it falls.
    /// </summary>
    [Fact]
    public void SwordmansEnergyWaveIsSelectedThenCastWhereTheTapAimsIt()
    {
        GameServer server = TestGame.Boot();
        try
        {
            SceneAttack scene = EnterBattle("StageButton");
            scene.SetSelType(UnitManager.SelType.Hero, (int)HeroName.Swordman);
            scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(14, 0, -14));
            TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Troops.dropedHero != null);
            HeroBase swordman = Level.Instance.PlayerRole.Troops.dropedHero;
            SkillInfo wave = Level.Instance.PlayerRole.Troops.GetSkillInfo((int)HeroSkill.EnergyWave);
            int count = wave.skillAvailableCount;

            scene.SetSelType(UnitManager.SelType.HeroSkill, (int)HeroSkill.EnergyWave);
            Assert.True(Level.Instance.unitManager.IsSelectOn(UnitManager.SelType.HeroSkill, (int)HeroSkill.EnergyWave));
            scene.sceneMap.screenDrag.touchEndCallBack(Level.Instance.DefendRole.BuildingList.First().Position);
            TestGame.RunFramesUntil(() => wave.skillAvailableCount == count - 1);

            // His command is aimed at a defence building of the stage, the tower; the footmen dropped
            // nearer the mana source, which they went for, go for the tower before it falls.
            Soldier[] footmen = { Drop(scene, TroopName.Footman, new Vector3(18, 0, -14)), Drop(scene, TroopName.Footman, new Vector3(18, 0, -14)) };
            BuildingBase source = Level.Instance.DefendRole.GetBuildingByType((int)BuildingType.ManaSource);
            BuildingBase tower = Level.Instance.DefendRole.GetBuildingByType((int)BuildingType.Tower1);
            TestGame.RunFramesUntil(() => footmen.All(f => f.IsAttackingTarget(source)));
            SkillInfo command = Level.Instance.PlayerRole.Troops.GetSkillInfo((int)HeroSkill.Command);
            count = command.skillAvailableCount;
            scene.SetSelType(UnitManager.SelType.HeroSkill, (int)HeroSkill.Command);
            scene.sceneMap.screenDrag.touchEndCallBack(tower.Position);
            TestGame.RunFramesUntil(() => command.skillAvailableCount == count - 1);
            TestGame.RunFramesUntil(() => footmen.All(f => f.IsAttackingTarget(tower)));
            Assert.False(source.IsDestroyed());
            // The tower's fall ends the command: the footmen go for another building.
            TestGame.RunFramesUntil(() => tower.IsDestroyed());
            TestGame.RunFramesUntil(() => footmen.All(f => Level.Instance.DefendRole.BuildingList.Any(b => b != tower && f.IsAttackingTarget(b))));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void HuntersPetComesOutByItsOwnerAndAttacksItsOwnersTarget()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Level.Instance.PlayerRole.GetHeroSummonManager().SummonHero(HeroName.Hunter);
            SceneAttack scene = EnterBattle("StageButton");
            scene.SetSelType(UnitManager.SelType.Hero, (int)HeroName.Hunter);
            scene.sceneMap.screenDrag.touchEndCallBack(new Vector3(14, 0, -14));
            TestGame.RunFramesUntil(() => Level.Instance.PlayerRole.Troops.dropedHero != null);
            HeroBase hunter = Level.Instance.PlayerRole.Troops.dropedHero;
            TestGame.RunFramesUntil(() => hunter.GetAttackBuildingTarget() != null);

            scene.SetSelType(UnitManager.SelType.HeroSkill, (int)HeroSkill.SummonPet);
            TestGame.RunFramesUntil(() => hunter.pet != null && hunter.pet.IsAttacking());
            PetBase boar = hunter.pet;
            Assert.False(boar.IsFarAwayFromOwner());
            // Summoned during the cast, it may start on a building of its own; the owner's next
            // target becomes its target too.
            TestGame.RunFramesUntil(() => boar.IsAttacking() && hunter.GetAttackBuildingTarget() != null
                && boar.controllerPet.GetBehaviorAttack().GetBuildingTarget() == hunter.GetAttackBuildingTarget());
            Assert.False(boar.IsDead());
            Assert.False(boar.IsFarAwayFromOwner());
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    /// <summary>
    /// The last battle's log, kept in the local store as the battle saves it, reads back on the
    /// next start, and so does the account record stored after it.
    /// </summary>
    [Fact]
    public void TheLastBattleLogKeptLocallyReadsBackWithTheAccountAfterIt()
    {
        LocalDataMap map = (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData);
        map.lastBattleLogData.BattleId = 7;
        map.lastBattleLogData.OpDatas = new byte[] { 1, 2, 3 };
        LocalDataMap.recordAccount.Pgid = 10001;
        RMS.Instance.SaveRecord(RecordDataType.MapLocalData);
        RMS.Instance.SaveToDisk();

        // Restart: a new store over the file, and the account forgotten.
        typeof(RMS).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(WelmeRa.PlayerPrefabEx).GetField("_prefabFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        LocalDataMap.recordAccount.Pgid = 0;

        map = (LocalDataMap)RMS.Instance.LoadRecord(RecordDataType.MapLocalData);
        Assert.Equal(7, map.lastBattleLogData.BattleId);
        Assert.Equal(new byte[] { 1, 2, 3 }, map.lastBattleLogData.OpDatas);
        Assert.Equal(10001, LocalDataMap.recordAccount.Pgid);
    }
}
