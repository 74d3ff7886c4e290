using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Message;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the game as the player does: the server stand-in on a free port of this machine, the
/// player's scenes, and frames until the village of ui_001 shows its HUD.
/// </summary>
public static class TestGame
{
    public static GameServer Boot(bool newPlayer = false)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer server = new GameServer(port);
        server.Start();
        // Unless new, the player has played before: his village is on the server under the first pgid
        // the platform gives, so the login isn't a new player's, who starts the tutorial.
        if (!newPlayer)
        {
            server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, "10001", string.Empty, string.Empty, 0) });
        }
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        string data = Path.Combine(Path.GetTempPath(), "boot-" + Guid.NewGuid());
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        NetMessageCenter.Instance.CleanAndRestartNetwork();
        // No builders and the true time: the send and idle clocks of a test before may have run on
        // a clock moved ahead.
        WorkerManage.Instance.Clean();
        TimerManager.DiffMillisecondWithServer = 0;
        TimerManager.DiffSecondWithServer = 0;
        MapChangesetCollection.Instance().RecordStartRefeshAndAddMsgTime();
        PlayerNetStateManager.getInstance().ResetNetState();
        // A new start of the player logs in again and makes its role and heroes anew.
        Level.bNeedLogin = true;
        // The loading scene goes on to the village, not to the scene an earlier test went to.
        LevelLoading.nextLevel = "ui_001";
        HeroManager.Clear();
        typeof(Level).GetField("_playerRoleCopy", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Scenes.RegisterAll();
        Application.LoadLevel("ui_platform");
        if (newPlayer)
        {
            RunFramesUntil(() => EventManage.Instance.GetEventRun);
            return server;
        }
        RunFramesUntil(() =>
        {
            GameObject crystal = GameObject.Find("UIRoot/Camera/ViewInterface/crystalLabel");
            return Application.loadedLevelName == "ui_001" && crystal != null && crystal.activeInHierarchy
                && crystal.GetComponent<UILabel>().text == Level.Instance.PlayerRole.Crystal.ToString();
        });
        // The village saves to the server only once its loading has ended, a second after the HUD shows.
        RunFramesUntil(() => Level.Instance.IsInited());
        return server;
    }

    public static Role Player
    {
        get { return Level.Instance.PlayerRole; }
    }

    /// <summary>
    /// The server stand-in's record of the player.
    /// </summary>
    public static PlayerVillage PlayerRecord(GameServer server)
    {
        return server.Game.FindPlayer(MapDataCollection.PlayerId);
    }

    /// <summary>
    /// Logs the player in again on the server stand-in, as his next start does, once the client has
    /// no request out; returns the login's reply.
    /// </summary>
    public static List<AbstractNetMessage> Relogin(GameServer server)
    {
        RunFramesUntil(() => NetMessageCenter.Instance.IsAllMsgReceived());
        return server.Game.Process(0, new List<AbstractNetMessage> { new CgLoginByToken(string.Empty, PlayerRecord(server).PgId, string.Empty, string.Empty, 0) });
    }

    /// <summary>
    /// The gold (or mana) the server's record holds, in the town hall and the storages, as the HUD
    /// adds it up.
    /// </summary>
    public static int ServerResource(GameServer server, bool gold)
    {
        PlayerVillage record = PlayerRecord(server);
        float held = 0f;
        foreach (Message.RecordBuildingInfoMacro building in record.Buildings)
        {
            Message.RecordResourceProducingMacro producing = record.ResourceProducing.Find(r => r.Uid == building.Uid);
            if (producing != null && (building.BuildingType == (byte)AutoGenerate.Type.BuildingType.Main || building.BuildingType == (byte)(gold ? AutoGenerate.Type.BuildingType.GoldStorage : AutoGenerate.Type.BuildingType.ManaStorage)))
            {
                held += gold ? producing.Gold : producing.Energy;
            }
        }
        return (int)held;
    }

    public static T First<T>() where T : BuildingBase
    {
        return (T)Player.BuildingList.Find(b => b is T);
    }

    /// <summary>
    /// Lets the given seconds go by on the game's clock; past 90 s the batched sync is due.
    /// </summary>
    public static void Pass(int seconds)
    {
        TimerManager.DiffMillisecondWithServer += seconds * 1000L;
        TimerManager.DiffSecondWithServer += seconds;
    }

    public static void Stop(GameServer server)
    {
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
    }

    /// <summary>
    /// Runs frames, a few milliseconds apart as the network needs, until done or a minute has gone.
    /// </summary>
    public static void RunFramesUntil(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 60)
        {
            PlayerLoop.RunFrame();
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(done());
    }
}
