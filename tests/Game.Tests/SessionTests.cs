using System;
using Message;
using UnityEngine;
using Xunit;

// The player's session with the game server: the village's records at login, the nick name, staying
// logged in, new versions and the debug cheats.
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
    /// Job 5: a blank name is refused; a name typed in the change-name panel becomes the role's at
    /// once and the server's with the message.
    /// </summary>
    [Fact]
    public void ANameTypedInTheChangeNamePanelBecomesTheRolesAndTheServers()
    {
        GameServer server = TestGame.Boot();
        try
        {
            string before = Level.Instance.PlayerRole.NickName;
            PanelChangeName panel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("ui/Login/ViewChangeName"))).AddComponent<PanelChangeName>();
            panel.RefreshItems();
            UICamera.Type(panel.newName.gameObject, "  ");
            Click(panel.btnChange.gameObject);
            Assert.Equal(before, Level.Instance.PlayerRole.NickName);

            panel.newName.text = string.Empty;
            UICamera.Type(panel.newName.gameObject, "Hero");
            Click(panel.btnChange.gameObject);
            Assert.Equal("Hero", Level.Instance.PlayerRole.NickName);
            Assert.Equal("Hero", panel.currrentName.text);
            PlayerVillage village = server.Game.FindPlayer(MapDataCollection.PlayerId);
            TestGame.RunFramesUntil(() => village.NickName == "Hero");
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
