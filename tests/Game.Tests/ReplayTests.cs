using System.Collections.Generic;
using System.Reflection;
using MelnoRel.Replays;
using UnityEngine;
using Xunit;

// Replays, battle logs, visits and the arena (jobs 23, 25, 26), from the booted village.
public class ReplayTests
{
    // Each test starts from no objects, as a new start of the player does.
    public ReplayTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    /// <summary>
    /// A replay as a battle writes it, with the player's own village as the defender: two troop
    /// types, the hero and a few ops.
    /// </summary>
    private static byte[] WriteReplay(float begin, float end)
    {
        Role village = Level.Instance.PlayerRole;
        Replay replay = new Replay(village, village);
        replay.beginTime = begin;
        replay.endTime = end;
        replay.AddOp(new ReplayOp(OpType.DropSoldier, new Vector3(2.5f, 0f, 3f), begin + 1f, 1));
        replay.AddOp(new ReplayOp(OpType.DropSoldier, new Vector3(3f, 0f, 2.5f), begin + 2f, 2));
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

            ReplaySaveLoad reader = new ReplaySaveLoad(new Role(), new Role());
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
            Assert.Equal(3, ops.Length);
            Assert.Equal(OpType.AttackTarget, ops[2].op);
            Assert.Equal(new Vector3(20f, 0f, 20f), ops[2].pos);
            Assert.Equal(13f, ops[2].time);
            Assert.Equal(1, ops[2].subType);
            Assert.Equal(2, ops[2].param);
            // Written again from what was read, the record is the same to the byte: the defender's
            // layout came back whole.
            ConfigManager.Instance.NowScene = ConfigManager.TimeScene.Night;
            Assert.Equal(FillZipTool.UnZipBytes(blob, "OPS"), FillZipTool.UnZipBytes(reader.GetOpDatas(), "OPS"));
            ConfigManager.Instance.NowScene = scene;
            Assert.Equal(village.BuildingList.ConvertAll(b => b.id + ":" + b.BuildingType + ":" + b.BuildingLevel),
                Records<Message.RecordBuildingInfoMacro>(reader, "_buildingRecords").ConvertAll(r => r.Uid + ":" + r.BuildingType + ":" + r.Level));
            Assert.Equal(village.AdorningManager.AdorningList.Count, Records<Message.RecordAdorningMacro>(reader, "_adorningRecords").Count);
            Assert.Equal(village.SundriesManager.SundryList.Count, Records<Message.RecordSundryMacro>(reader, "_sundryRecords").Count);
            Assert.NotEmpty(village.AdorningManager.AdorningList);
            Assert.NotEmpty(village.SundriesManager.SundryList);
        }
        finally
        {
            TestGame.Stop(server);
        }
    }
}
