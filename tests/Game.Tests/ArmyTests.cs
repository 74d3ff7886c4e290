using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;
using UnityEngine;
using Xunit;

// Jobs 15-17 (train troops, research troop upgrades, hire and heal heroes) from the village the
// server stand-in gives, through the client's own entries and the network.
public class ArmyTests
{
    // Each test starts from no objects, as a new start of the player does.
    public ArmyTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    static Role Player
    {
        get { return Level.Instance.PlayerRole; }
    }

    static PlayerVillage Record(GameServer server)
    {
        return server.Game.FindPlayer(MapDataCollection.PlayerId);
    }

    static T First<T>() where T : BuildingBase
    {
        return (T)Player.BuildingList.Find(b => b is T);
    }

    // Lets the given seconds go by on the game's clock; past 90 s the batched sync is due.
    static void Pass(int seconds)
    {
        TimerManager.DiffMillisecondWithServer += seconds * 1000L;
        TimerManager.DiffSecondWithServer += seconds;
    }

    // How many of the troop the server's record of the camp holds.
    static int CampCount(GameServer server, int campId, TroopName troop)
    {
        RecordTroopProducedMacro camp = Array.Find(Record(server).TroopProduced, c => c.Uid == campId);
        for (int i = 0; i < camp.TroopTypeList.Length; i++)
        {
            if (camp.TroopTypeList[i].Value == (int)troop)
            {
                return camp.TroopNumList[i].Value;
            }
        }
        return 0;
    }

    [Fact]
    public void TrainedFootmanIsPaidGoesFromTheQueueIntoTheCampAndTheSyncTellsTheServer()
    {
        GameServer server = TestGame.Boot();
        try
        {
            BuildingBarracks barracks = First<BuildingBarracks>();
            BuildingCamp camp = First<BuildingCamp>();
            int inCamp = camp.GetSoldierNum((int)TroopName.Footman);
            Player.ResourceManager.AddMana(100);
            int mana = Player.ResourceManager.Mana;

            Assert.True(barracks.AddSoldier((int)TroopName.Footman));
            Assert.Equal(mana - Player.ResearchCenterManager.GetTroopData((int)TroopName.Footman).TrainingCost, Player.ResourceManager.Mana);
            Assert.Equal(new List<int> { (int)TroopName.Footman }, barracks.ProducingQueue);
            Assert.Equal((int)TroopName.Footman, barracks.ProducingSoldierType);

            Pass(91);
            TestGame.RunFramesUntil(() => CampCount(server, camp.id, TroopName.Footman) == inCamp + 1);
            Assert.Equal(inCamp + 1, camp.GetSoldierNum((int)TroopName.Footman));
            Assert.Empty(barracks.ProducingQueue);
            Assert.Equal(-1, barracks.ProducingSoldierType);
            Assert.Empty(Array.Find(Record(server).TroopProducing, b => b.Uid == barracks.id).ProducingQueue);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
