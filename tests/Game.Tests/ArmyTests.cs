using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;
using static TestGame;

// Training troops, researching troop upgrades, hiring and healing heroes, from the village the
// server stand-in gives, through the client's own entries and the network.
public class ArmyTests
{
    // Each test starts from no objects, as a new start of the player does.
    public ArmyTests()
    {
        // xUnit makes a new instance for each test, so this runs before every test. Reset also
        // empties PlayerLoop.Errors and clears QuitRequested and any pending level, so nothing an
        // earlier test left can leak into this one.
        UnityEngine.PlayerLoop.Reset();
    }

    // How many of the troop the server's record of the camp holds.
    static int CampCount(GameServer server, int campId, TroopName troop)
    {
        // The camp's server record is found by its Uid, which the callers match against the client
        // building's id.
        RecordTroopProducedMacro camp = Array.Find(PlayerRecord(server).TroopProduced, c => c.Uid == campId);
        // TroopTypeList and TroopNumList are parallel: the count at index i belongs to the troop
        // type at the same index.
        for (int i = 0; i < camp.TroopTypeList.Length; i++)
        {
            if (camp.TroopTypeList[i].Value == (int)troop)
            {
                return camp.TroopNumList[i].Value;
            }
        }
        // A troop type the camp has no entry for counts as zero, so the first troop of a type
        // reads 0 before it is trained.
        return 0;
    }

    // Clicks the troop's button of the barracks' training page.
    static void Train(BuildingBarracks barracks, TroopName troop)
    {
        ViewTrainingTroops view = (ViewTrainingTroops)UIManager.Instance.GetViewByType(typeof(ViewTrainingTroops));
        view.OpenView(barracks);
        // The list component sits under the view's clip panel, so it is fetched only after
        // OpenView has filled the page for this barracks.
        PanelTroopProduceList list = view.SubViewClipPanel.GetComponentInChildren<PanelTroopProduceList>();
        // OnTraining is non-public and is invoked with the troop's int value, as its button does.
        // If the handler is renamed, GetMethod returns null and the call throws.
        typeof(PanelTroopProduceList).GetMethod("OnTraining", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(list, new object[] { (int)troop });
    }

    [Fact]
    public void TrainedFootmanIsPaidGoesFromTheQueueIntoTheCampAndTheSyncTellsTheServer()
    {
        GameServer server = Boot();
        try
        {
            BuildingBarracks barracks = First<BuildingBarracks>();
            BuildingCamp camp = First<BuildingCamp>();
            int inCamp = camp.GetSoldierNum((int)TroopName.Footman);
            // Extra mana is added so the footman's training cost can be paid from whatever the
            // village starts with.
            Player.ResourceManager.AddMana(100);
            int mana = Player.ResourceManager.Mana;
            // The server's mana is read before the click, so the final check can show it dropped
            // by exactly one training cost.
            int serverMana = ServerResource(server, false);

            // The footman's button on the barracks' training page.
            Train(barracks, TroopName.Footman);
            // The client takes the cost at the click, before any training time passes.
            Assert.Equal(mana - Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).TrainingCost, Player.ResourceManager.Mana);
            Assert.Equal(new List<int> { (int)TroopName.Footman }, barracks.ProducingQueue);
            Assert.Equal((int)TroopName.Footman, barracks.ProducingSoldierType);

            Pass(91);
            // The wait is on the server's camp record, which changes only after the client's sync,
            // so the client-side checks that follow already hold.
            TestGame.RunFramesUntil(() => CampCount(server, camp.id, TroopName.Footman) == inCamp + 1);
            Assert.Equal(inCamp + 1, camp.GetSoldierNum((int)TroopName.Footman));
            Assert.Empty(barracks.ProducingQueue);
            // -1 means the barracks has nothing in training.
            Assert.Equal(-1, barracks.ProducingSoldierType);
            // The server's copy of the barracks' queue must be emptied too, not only the client's.
            Assert.Empty(Array.Find(PlayerRecord(server).TroopProducing, b => b.Uid == barracks.id).ProducingQueue);
            // The server took the footman's cost once: its training ended at no more cost.
            Assert.Equal(serverMana - Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).TrainingCost, ServerResource(server, false));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void FinishingTrainingNowTakesTheCrystalsOfItsTimeAndHousesTheQueueAtOnceHereAndOnTheServer()
    {
        GameServer server = Boot();
        try
        {
            BuildingBarracks barracks = First<BuildingBarracks>();
            BuildingCamp camp = First<BuildingCamp>();
            // The count before lets the check below show all three footmen were housed at once.
            int inCamp = camp.GetSoldierNum((int)TroopName.Footman);
            Player.ResourceManager.AddMana(100);
            barracks.AddSoldier((int)TroopName.Footman);
            barracks.AddSoldier((int)TroopName.Footman);
            barracks.AddSoldier((int)TroopName.Footman);
            int crystal = Player.Crystal;

            // As the finish-now button prices it: the queue's time left, in crystals.
            float seconds = barracks.TotalLeftTrainingTime() / 1000.0f;
            int cost = ResourceManager.NeedCostCrystal2Speed(seconds);
            barracks.SpeedTraining(seconds, cost);

            Assert.Equal(crystal - cost, Player.Crystal);
            // All three queued footmen are in the camp right after SpeedTraining, with no frame
            // run.
            Assert.Equal(inCamp + 3, camp.GetSoldierNum((int)TroopName.Footman));
            Assert.Empty(barracks.ProducingQueue);
            // Both waits are needed: the crystal and the camp counts reach the server record
            // separately.
            TestGame.RunFramesUntil(() => PlayerRecord(server).RoleRecord.Crystal == crystal - cost);
            TestGame.RunFramesUntil(() => CampCount(server, camp.id, TroopName.Footman) == inCamp + 3);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void RemovingATroopFromTheQueueGivesItsCostBackAndItIsNeverTrained()
    {
        GameServer server = Boot();
        try
        {
            BuildingBarracks barracks = First<BuildingBarracks>();
            BuildingCamp camp = First<BuildingCamp>();
            int footmen = camp.GetSoldierNum((int)TroopName.Footman);
            int snipers = camp.GetSoldierNum((int)TroopName.Sniper);
            Player.ResourceManager.AddMana(200);
            // Server mana is taken before either troop is queued, so the last check covers both
            // the charge and the refund.
            int serverMana = ServerResource(server, false);
            barracks.AddSoldier((int)TroopName.Footman);
            barracks.AddSoldier((int)TroopName.Sniper);
            // Mana is read after both troops are paid for, so the refund below should equal the
            // sniper's cost alone.
            int mana = Player.ResourceManager.Mana;

            // The queue slot's remove button: a type behind the one in training is taken by type.
            Assert.True(barracks.RemoveSoldier((int)TroopName.Sniper));

            Assert.Equal(mana + Player.ResearchCenterManager.GetTroopData((int)TroopName.Sniper).TrainingCost, Player.ResourceManager.Mana);
            Assert.Equal(new List<int> { (int)TroopName.Footman }, barracks.ProducingQueue);
            Pass(91);
            TestGame.RunFramesUntil(() => CampCount(server, camp.id, TroopName.Footman) == footmen + 1);
            // The removed sniper never reaches the server's camp, and the client's camp count
            // matches it.
            Assert.Equal(snipers, CampCount(server, camp.id, TroopName.Sniper));
            Assert.Equal(snipers, camp.GetSoldierNum((int)TroopName.Sniper));
            // The net server change is the footman's cost only: the sniper's cost left no trace
            // there.
            Assert.Equal(serverMana - Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).TrainingCost, ServerResource(server, false));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TrainingStopsWhenTheCampsAreFullAndTheRestWaitsInTheQueue()
    {
        GameServer server = Boot();
        try
        {
            BuildingBarracks barracks = First<BuildingBarracks>();
            BuildingCamp camp = First<BuildingCamp>();
            // The free housing space is read before queuing, to size the queue one troop past it.
            int room = Player.CampManager.GetLeftHouseSpace();
            int inCamp = camp.GetSoldierNum((int)TroopName.Footman);
            Player.ResourceManager.AddMana(500);
            // The loop runs from 0 to room inclusive, so it queues room + 1 footmen. With room 5,
            // six are queued, five are housed and one waits.
            for (int i = 0; i <= room; i++)
            {
                Assert.True(barracks.AddSoldier((int)TroopName.Footman));
            }

            Pass(91);
            TestGame.RunFramesUntil(() => CampCount(server, camp.id, TroopName.Footman) == inCamp + room);
            Assert.Equal(inCamp + room, camp.GetSoldierNum((int)TroopName.Footman));
            // Housing space reaches zero once the camps are full, which is why training stops.
            Assert.Equal(0, Player.CampManager.GetLeftHouseSpace());
            Assert.Equal(new List<int> { (int)TroopName.Footman }, barracks.ProducingQueue);
            // The waiting footman keeps its queue entry with a count of 1, on the client and,
            // below, in the server's record.
            Assert.Equal(1, barracks.ProducingNum[0]);
            Assert.Equal(1, Array.Find(PlayerRecord(server).TroopProducing, b => b.Uid == barracks.id).ProducingNum[0].Value);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ATroopFinishedWhileAwayJoinsTheCampsTroopsAtTheNextLoadHereAndOnTheServer()
    {
        GameServer server = Boot();
        try
        {
            // Counts are read from the first camp of the village before leaving, to compare with
            // the camp of the village loaded again.
            int footmen = First<BuildingCamp>().GetSoldierNum((int)TroopName.Footman);
            int snipers = First<BuildingCamp>().GetSoldierNum((int)TroopName.Sniper);
            Player.ResourceManager.AddMana(100);
            Train(First<BuildingBarracks>(), TroopName.Footman);

            // The way home saves the queue to the server and loads the village from it again, once
            // the footman's training has ended.
            Level home = Level.Instance;
            // OnBackHome(false) starts the way home. The time passed next is the footman's table
            // training time plus one, so its training has surely ended by the load.
            Level.OnBackHome(false);
            Pass(CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.GetPropertyByKeyName(TroopName.Footman).TrainingTime + 1);
            // The wait needs a new Level instance that has finished its setup; the old instance is
            // kept to tell the two apart.
            TestGame.RunFramesUntil(() => Level.Instance != null && Level.Instance != home && Level.Instance.IsInited());

            // The camp and barracks are looked up again, since the loaded village has objects of
            // its own.
            BuildingCamp camp = First<BuildingCamp>();
            Assert.Equal(footmen + 1, camp.GetSoldierNum((int)TroopName.Footman));
            Assert.Equal(snipers, camp.GetSoldierNum((int)TroopName.Sniper));
            Assert.Empty(First<BuildingBarracks>().ProducingQueue);
            Pass(91);
            TestGame.RunFramesUntil(() => CampCount(server, camp.id, TroopName.Footman) == footmen + 1);
            Assert.Equal(snipers, CampCount(server, camp.id, TroopName.Sniper));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheBarracksRefusesATroopItsQueueHasNoRoomForAndTakesNoMana()
    {
        GameServer server = Boot();
        try
        {
            BuildingBarracks barracks = First<BuildingBarracks>();
            // The queue length comes from the barracks' property data at its current level.
            int length = barracks.GetPropertyData(barracks.BuildingLevel).QueueLength;
            // The mana added is meant to cover a full queue of footmen.
            Player.ResourceManager.AddMana(1000);
            for (int i = 0; i < length; i++)
            {
                Assert.True(barracks.AddSoldier((int)TroopName.Footman));
            }
            int mana = Player.ResourceManager.Mana;

            // The queue is full, so one more footman is refused and no mana changes hands.
            Assert.False(barracks.AddSoldier((int)TroopName.Footman));
            Assert.Equal(mana, Player.ResourceManager.Mana);
            Assert.Equal(length, barracks.LengthNow);
            // All queued troops share one type, so they sit in the single entry ProducingNum[0].
            Assert.Equal(length, barracks.ProducingNum[0]);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    // A level 1 lab beside the village the server gives, which has none.
    static BuildingResearchCenter BuildLab()
    {
        // The lab is made through the building factory like any building, then built at once from
        // a record, so it is usable without any construction time.
        BuildingResearchCenter lab = (BuildingResearchCenter)BuildingFactory.CreateBuilding(Player, null, (int)BuildingType.ResearchCenter, Vector3.zero);
        lab.BuildImmediate(new RecordBuildingInfoMacro(100, (byte)BuildingType.ResearchCenter, 1, 0, 0, 0, 0, 0, -1));
        // Adding it to the player puts it among the village's buildings for the rest of the test.
        Player.AddBuilding(lab);
        return lab;
    }

    static int TroopLevel(GameServer server, TroopName troop)
    {
        // The troop's level is read from the server's technology list, found by troop type.
        return Array.Find(PlayerRecord(server).TroopTechnology.TroopInfoList, t => t.TroopType == (int)troop).TroopLevel;
    }

    [Fact]
    public void ResearchIsPaidFromTheTableStartsOnTheServerAndFinishedNowRaisesTheTroopsLevelThere()
    {
        GameServer server = Boot();
        try
        {
            BuildingResearchCenter lab = BuildLab();
            int level = Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).Level;
            // The costs of the research come from the table row for the level above the current
            // one.
            TroopData next = Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman, level + 1);
            // Exactly the research cost is added, so paying it cannot fail for want of mana.
            Player.ResourceManager.AddMana(next.ResearchCost);
            int mana = Player.ResourceManager.Mana;
            int serverMana = ServerResource(server, false);

            lab.UpgradeTroop((int)TroopName.Footman);

            Assert.Equal(mana - next.ResearchCost, Player.ResourceManager.Mana);
            Assert.Equal((int)TroopName.Footman, lab.upgradingTroopType);
            // When research starts, the time left equals the table's ResearchTime.
            Assert.Equal(next.ResearchTime, lab.LeftTime);
            // Waiting until the server records the upgrading type shows the start reached it
            // before the mana check.
            TestGame.RunFramesUntil(() => PlayerRecord(server).TroopTechnology.UpgradingTroopType == (int)TroopName.Footman);
            Assert.Equal(serverMana - next.ResearchCost, ServerResource(server, false));

            // The finish-now button, priced from the time left.
            int crystal = Player.Crystal;
            // LeftTime is passed as it is, without the division by 1000 used for the barracks'
            // total.
            int cost = ResourceManager.NeedCostCrystal2Speed(lab.LeftTime);
            lab.SpeedResearch(lab.LeftTime, cost);

            Assert.Equal(level + 1, Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).Level);
            Assert.False(lab.IsUpgradingTroop());
            Assert.Equal(crystal - cost, Player.Crystal);
            TestGame.RunFramesUntil(() => TroopLevel(server, TroopName.Footman) == level + 1);
            Assert.Equal(crystal - cost, PlayerRecord(server).RoleRecord.Crystal);
            // 0 is the server's mark for no research running.
            Assert.Equal(0, PlayerRecord(server).TroopTechnology.UpgradingTroopType);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void ResearchLeftToItsTimeEndsByItselfAndCostsNoCrystals()
    {
        GameServer server = Boot();
        try
        {
            BuildingResearchCenter lab = BuildLab();
            int level = Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).Level;
            // Adding the storage's mana capacity is meant to make the research affordable whatever
            // the starting stock.
            Player.ResourceManager.AddMana(Player.ResourceManager.ManaCapacity);
            lab.UpgradeTroop((int)TroopName.Footman);
            int crystal = Player.Crystal;

            // Passing exactly the time left lets the research end by itself. The crystal checks
            // then show nothing was charged, here or on the server.
            Pass(lab.LeftTime);
            TestGame.RunFramesUntil(() => TroopLevel(server, TroopName.Footman) == level + 1);
            Assert.Equal(level + 1, Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).Level);
            Assert.False(lab.IsUpgradingTroop());
            Assert.Equal(crystal, Player.Crystal);
            Assert.Equal(crystal, PlayerRecord(server).RoleRecord.Crystal);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void CancellingAResearchGivesItsManaBackHereAndOnTheServer()
    {
        GameServer server = Boot();
        try
        {
            BuildingResearchCenter lab = BuildLab();
            int level = Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).Level;
            int cost = Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman, level + 1).ResearchCost;
            Player.ResourceManager.AddMana(Player.ResourceManager.ManaCapacity);
            lab.UpgradeTroop((int)TroopName.Footman);
            // The server must know of the research before cancelling; otherwise there would be
            // nothing there to refund.
            TestGame.RunFramesUntil(() => PlayerRecord(server).TroopTechnology.UpgradingTroopType == (int)TroopName.Footman);
            int mana = Player.ResourceManager.Mana;
            int gold = Player.ResourceManager.Gold;
            int serverMana = ServerResource(server, false);
            int serverGold = ServerResource(server, true);

            Assert.True(lab.CancelResearch());

            Assert.Equal(mana + cost, Player.ResourceManager.Mana);
            // Gold is checked too, so the refund goes only to mana, the currency it was paid in.
            Assert.Equal(gold, Player.ResourceManager.Gold);
            Pass(91);
            TestGame.RunFramesUntil(() => PlayerRecord(server).TroopTechnology.UpgradingTroopType == 0);
            Assert.Equal(serverMana + cost, ServerResource(server, false));
            Assert.Equal(serverGold, ServerResource(server, true));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AFinishNowRefusedForWantOfCrystalsStillTellsTheServerWhenTheResearchTimeEnds()
    {
        GameServer server = Boot();
        try
        {
            BuildingResearchCenter lab = BuildLab();
            int level = Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).Level;
            Player.ResourceManager.AddMana(Player.ResourceManager.ManaCapacity);
            lab.UpgradeTroop((int)TroopName.Footman);
            // With no crystals, the finish-now call below must be refused and leave the research
            // running.
            Player.Crystal = 0;

            lab.SpeedResearch(lab.LeftTime, ResourceManager.NeedCostCrystal2Speed(lab.LeftTime));
            Assert.True(lab.IsUpgradingTroop());

            // After the refusal, the normal end of the research must still reach the server.
            Pass(lab.LeftTime);
            TestGame.RunFramesUntil(() => TroopLevel(server, TroopName.Footman) == level + 1);
            Assert.Equal(level + 1, TroopLevel(server, TroopName.Footman));
            Assert.Equal(0, PlayerRecord(server).TroopTechnology.UpgradingTroopType);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void TheLabRefusesASecondResearchWhileOneRunsAndTakesNoMana()
    {
        GameServer server = Boot();
        try
        {
            BuildingResearchCenter lab = BuildLab();
            Player.ResourceManager.AddMana(Player.ResourceManager.ManaCapacity);
            lab.UpgradeTroop((int)TroopName.Footman);
            int mana = Player.ResourceManager.Mana;

            // A second research while one runs is refused; the mana and the researched type show
            // nothing changed.
            lab.UpgradeTroop((int)TroopName.Sniper);

            Assert.Equal(mana, Player.ResourceManager.Mana);
            Assert.Equal((int)TroopName.Footman, lab.upgradingTroopType);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void HiringAHeroPaysItsTableCostMakesItTheActiveHeroAndTheServerKeepsIt()
    {
        GameServer server = Boot();
        try
        {
            AutoGenerate.Data.AllHeroSettingsProperty priest = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName.Priest);
            // The hire's premises are checked first: the priest costs gold, and the village holds
            // enough of it.
            Assert.Equal(CostType.Gold, priest.HireCostType);
            int gold = Player.ResourceManager.Gold;
            Assert.True(gold >= priest.HireCost);

            // The hire button of the shrine's hero page.
            Player.GetHeroSummonManager().SummonHero(HeroName.Priest);

            Assert.Equal(gold - priest.HireCost, Player.ResourceManager.Gold);
            Assert.True(Player.heroSummonManager.ExistHero(HeroName.Priest));
            Assert.Equal((int)HeroName.Priest, Player.currentActiveHeroName);
            TestGame.RunFramesUntil(() => PlayerRecord(server).RoleRecord.CurrentActiveHeroName == (int)HeroName.Priest);
            Assert.Contains(PlayerRecord(server).RoleRecord.HeroInfoList, h => h.HeroName == (int)HeroName.Priest);
            // After the hire, the client's gold and the server's agree.
            Assert.Equal(Player.ResourceManager.Gold, ServerResource(server, true));
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void AHeroIsNotHiredWithoutTheGoldAndNothingIsTaken()
    {
        GameServer server = Boot();
        try
        {
            int cost = CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName.Mage).HireCost;
            // The storages one gold short of the hire.
            Player.ResourceManager.AddGold(cost);
            // AddGold then GoldCost of (Gold − cost + 1) leaves cost − 1. With cost 500 and 3000
            // gold after the add, 2501 is spent and 499 remains.
            Player.ResourceManager.GoldCost(Player.ResourceManager.Gold - cost + 1, false, null);
            int gold = Player.ResourceManager.Gold;

            Player.GetHeroSummonManager().SummonHero(HeroName.Mage);

            Assert.Equal(gold, Player.ResourceManager.Gold);
            Assert.False(Player.heroSummonManager.ExistHero(HeroName.Mage));
            // The refused hire leaves the active hero as it was.
            Assert.NotEqual((int)HeroName.Mage, Player.currentActiveHeroName);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void HealingTheActiveHeroWithCrystalsFillsItsHpAndTheServerTakesTheCrystals()
    {
        GameServer server = Boot();
        try
        {
            HeroBase hero = Player.CurActiveHero;
            // Back hurt from a battle ten seconds ago: it heals over minutes, so the paid heal
            // stays offered. The server kept the life the battle left.
            RecordHeroInfoMacro record = Array.Find(PlayerRecord(server).RoleRecord.HeroInfoList, h => h.HeroName == (int)hero.HeroName);
            // The server's entry is edited directly, so the server holds the same wounded life as
            // the client.
            record.Life = 1;
            hero.HP = 1;
            // StartCureTime is set ten seconds (10000 milliseconds) back from now, so the cure is
            // under way but far from done.
            hero.StartCureTime = TimerManager.GetMillisecondFromNow() - 10000;
            // One frame runs before the heal state and the time left are read.
            PlayerLoop.RunFrame();
            Assert.True(hero.CanSpeedUpCured());
            int crystal = Player.Crystal;
            // The heal is priced from the rest of the cure time, the same way the finish-now
            // buttons price time.
            int cost = ResourceManager.NeedCostCrystal2Speed(hero.GetRestCureTime());

            // The HUD's heal button, once its cost box is confirmed.
            hero.SpeedUpCure(cost);

            // A paid heal fills HP to CurrentMaxHP rounded down.
            Assert.Equal(Mathf.FloorToInt(hero.CurrentMaxHP), hero.HP);
            Assert.False(hero.CanSpeedUpCured());
            Assert.Equal(crystal - cost, Player.Crystal);
            TestGame.RunFramesUntil(() => PlayerRecord(server).RoleRecord.Crystal == crystal - cost);
            // The test edits record and reads it back after the sync, so it relies on Array.Find
            // returning the server's own entry.
            Assert.Equal(hero.Life, record.Life);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void HealingAHeroThatIsNotActiveFromItsManagePageHealsThatHero()
    {
        GameServer server = Boot();
        try
        {
            HeroBase hero = Player.CurActiveHero;
            Player.GetHeroSummonManager().SummonHero(HeroName.Priest);
            // The hire makes the priest active, so the hero hurt next is one that is no longer
            // active.
            TestGame.RunFramesUntil(() => Player.CurActiveHero.HeroName == HeroName.Priest);
            hero.HP = 1;
            hero.StartCureTime = TimerManager.GetMillisecondFromNow() - 10000;
            PlayerLoop.RunFrame();

            // The swordman's manage page, its heal cost box confirmed.
            ViewHeroManage view = (ViewHeroManage)UIManager.Instance.GetViewByType(typeof(ViewHeroManage));
            view.OpenView(hero);
            // The confirm handler is invoked with the argument 0, as the test passes it. The check
            // then shows the page healed the hero it was opened for, not the active one.
            view.GetType().GetMethod("OnAddHeroHpConfirm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(view, new object[] { 0 });

            Assert.Equal(Mathf.FloorToInt(hero.CurrentMaxHP), hero.HP);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }

    [Fact]
    public void BuyingAHerosMissingExpWithCrystalsRaisesItsLevelAndTheServerKeepsTheExpAndCrystals()
    {
        GameServer server = Boot();
        try
        {
            HeroBase hero = Player.CurActiveHero;
            int level = hero.HeroLevel;
            // Exp − CurrentExp is what the hero lacks for its next level; Exp 300 and CurrentExp
            // 120 give 180, priced by GetCrystalByExp.
            int exp = hero.Exp - hero.CurrentExp;
            int cost = GameFuncTools.GetCrystalByExp(exp);
            int crystal = Player.Crystal;
            RecordHeroInfoMacro record = Array.Find(PlayerRecord(server).RoleRecord.HeroInfoList, h => h.HeroName == (int)hero.HeroName);
            // The server's exp is read before buying, so the last check can show it grew by
            // exactly the bought amount.
            int recordExp = record.CurrentExp;
            // The hero manage page's EXP store, its hero's row confirmed in the cost box.
            ViewStoreBuilding view = (ViewStoreBuilding)UIManager.Instance.GetViewByType(typeof(ViewStoreBuilding));
            view.selHero = hero;
            view.SetStoreType(ViewStore.StoreType.EXP);
            view.ActiveAnim(true);
            PanelExpStore store = view.expStore;

            // OnBought takes the hero's index in the summon manager's hero list, the row that the
            // store shows.
            typeof(PanelExpStore).GetMethod("OnBought", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(store, new object[] { Player.GetHeroSummonManager().getHeroList().IndexOf(hero) });

            // Buying all the missing exp raises the level by exactly one.
            Assert.Equal(level + 1, hero.HeroLevel);
            Assert.Equal(crystal - cost, Player.Crystal);
            TestGame.RunFramesUntil(() => PlayerRecord(server).RoleRecord.Crystal == crystal - cost);
            Assert.Equal(recordExp + exp, record.CurrentExp);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
