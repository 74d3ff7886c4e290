using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer(port);
        server.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        try
        {
            string data = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid());
            Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
            NetMessageCenter.Instance.CleanAndRestartNetwork();
            Scenes.RegisterAll();
            Application.LoadLevel("ui_platform");

            Stopwatch clock = Stopwatch.StartNew();
            GameObject crystal = null;
            while (clock.Elapsed.TotalSeconds < 60)
            {
                PlayerLoop.RunFrame();
                System.Threading.Thread.Sleep(2);
                crystal = GameObject.Find("UIRoot/Camera/ViewInterface/crystalLabel");
                if (Application.loadedLevelName == "ui_001" && crystal != null && crystal.activeInHierarchy
                    && crystal.GetComponent<UILabel>().text == Level.Instance.PlayerRole.Crystal.ToString())
                {
                    break;
                }
            }

            Assert.Equal("ui_001", Application.loadedLevelName);
            Role role = Level.Instance.PlayerRole;
            Assert.NotNull(role.GetBuildingByType((int)AutoGenerate.Type.BuildingType.Main));
            Assert.Equal(server.Game.FindPlayer(MapDataCollection.PlayerId).RoleRecord.Crystal.ToString(), crystal.GetComponent<UILabel>().text);
            GameObject gold = GameObject.Find("UIRoot/Camera/ViewInterface/goldResource/description");
            Assert.Equal(role.ResourceManager.Gold.ToString(), gold.GetComponent<UILabel>().text);
        }
        finally
        {
            server.Stop();
            Environment.SetEnvironmentVariable("GAME_SERVER", null);
        }
    }
}
