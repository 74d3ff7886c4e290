using System;
using UnityEngine;
using Xunit;

public class BootTests
{
    // Each test starts from no objects, as a new start of the player does.
    public BootTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// The player's scenes boot through ui_platform and ui_loading to the village: a guest account
    /// is registered, the login answers the server's village, and the HUD shows its amounts.
    /// </summary>
    [Fact]
    public void BootReachesTheVillageWithTheServersBuildingsAndHud()
    {
        GameServer server = TestGame.Boot();
        try
        {
            Assert.Equal("ui_001", Application.loadedLevelName);
            Role role = Level.Instance.PlayerRole;
            Assert.NotNull(role.GetBuildingByType((int)AutoGenerate.Type.BuildingType.Main));
            GameObject crystal = GameObject.Find("UIRoot/Camera/ViewInterface/crystalLabel");
            Assert.Equal(server.Game.FindPlayer(MapDataCollection.PlayerId).RoleRecord.Crystal.ToString(), crystal.GetComponent<UILabel>().text);
            GameObject gold = GameObject.Find("UIRoot/Camera/ViewInterface/goldResource/description");
            Assert.Equal(role.ResourceManager.Gold.ToString(), gold.GetComponent<UILabel>().text);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
