using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using AutoGenerate.Data;
using AutoGenerate.DataParserHelper;
using AutoGenerate.Type;
using Message;
using Xunit;

// The engine stand-in, the message hubs and NetMessageCenter are one per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoreTests
{
    // Each test starts from no objects, as a new start of the player does.
    public CoreTests()
    {
        UnityEngine.PlayerLoop.Reset();
    }

    // Tables of a three-step tutorial event: a dialog, an operation that waits half a second and
    // an equipment reward, then the end. Added beside whatever tables are loaded.
    static void MakeTutorialTables()
    {
        var manager = CharacterDefineData.Instance.Manager ?? new DataManager();
        manager.GameEventEditorEventData.GameEventEditorEventList.Add(new GameEventEditorEvent
            { EventID = 901, EventStart = EventStartCondition.Login, EventStartActionID = 9010, StartNextEvent = 0 });
        manager.GameEventEditorActionData.GameEventEditorActionList.Add(new GameEventEditorAction
            { ActionID = 9010, ActionType = 9101, StartNextAction = 9011, SaveActionID = 9011 });
        manager.GameEventEditorActionData.GameEventEditorActionList.Add(new GameEventEditorAction
            { ActionID = 9011, ActionType = 9201, StartNextAction = 9012 });
        manager.GameEventEditorActionData.GameEventEditorActionList.Add(new GameEventEditorAction
            { ActionID = 9012, ActionType = 9301, StartNextAction = 0 });
        manager.GameEventEditorDialogActionData.GameEventEditorDialogActionList.Add(new GameEventEditorDialogAction
            { ActionType = 9101, DialogTextID = new[] { "TUTORIAL_HELLO" }, ShowHeads = new string[0] });
        manager.GameEventEditorOperationActionData.GameEventEditorOperationActionList.Add(new GameEventEditorOperationAction
            { ActionType = 9201, TipButton = TipButtonType.BtnAtk, CompleteConditions = CompleteConditionsType.Time, DelayTimeNumber = 0.5f,
              CameraLookPostion = new float[0], TipPostion = new float[0], BuildingCreatPos = new float[0] });
        manager.GameEventEditorRewardsActionData.GameEventEditorRewardsActionList.Add(new GameEventEditorRewardsAction
            { ActionType = 9301, RewardActionType = RewardType.Equipment, EquipmentName = (EquipName)3, RewardNumber = 1 });
        CharacterDefineData.Instance.Manager = manager;
    }

    [Fact]
    public void TutorialRunsItsStepsFromTheTablesAndEnds()
    {
        MakeTutorialTables();
        EventManage.Clear();
        EventState.Clear();
        ConfigManager.Instance.DebugGameEventHelp = true;
        NetMessageCenter.Instance.CleanAndRestartNetwork();
        // Saved progress: this event, not begun.
        EventManage.Instance.LoadEventData(1, 901, 0, 0, 0);

        TaskCompletionSource<List<AbstractNetMessage>> received = new TaskCompletionSource<List<AbstractNetMessage>>();
        // The game server keeps the first batch it is sent and answers with nothing.
        using (new RecordingServer(request => { received.TrySetResult(request); return null; }))
        {
            EventManage.Instance.InitiativeEvent();
            Assert.True(EventManage.Instance.GetEventRun);
            Assert.True(EventState.Instance.GetIsEventDialoging);

            EventManage.Instance.OnDialogFinish();
            Assert.Equal(TipButtonType.BtnAtk, EventState.Instance.GetNowTipButtonType);

            // The operation ends on its own after its half second (frames of 1/30 s).
            int frames = 0;
            while (EventManage.Instance.GetEventRun && frames < 60)
            {
                UnityEngine.PlayerLoop.RunFrame();
                EventManage.Instance.Update();
                frames++;
            }
            Assert.InRange(frames, 14, 17);

            Assert.False(EventManage.Instance.GetEventRun);
            Assert.True(EventState.Instance.GetIsGetEquipment);
            Assert.Equal((EquipName)3, EventState.Instance.GetHaveEquipName);
            // The server keeps the progress: the saved action, then the finished tutorial.
            Assert.True(received.Task.Wait(5000));
            List<CgPlayerEventRecord> records = received.Task.Result.FindAll(m => m is CgPlayerEventRecord).ConvertAll(m => (CgPlayerEventRecord)m);
            Assert.Equal(9011, records[0].CurrentEvent.ActionID);
            Assert.Equal(1, records[records.Count - 1].CurrentEvent.FinishEvent);
            // A finished tutorial does not start again.
            EventManage.Instance.InitiativeEvent();
            Assert.False(EventManage.Instance.GetEventRun);
        }
    }

    [Fact]
    public void ClanRankingsGoThroughTheMailBoxToRankManagerAndTheRankView()
    {
        RankManager.Instance.Init();
        var refreshed = new List<MsgUIRankDefine>();
        OnMsgDelegate rankView = msg => refreshed.Add(((UIRankMsg)msg).msgType);
        MsgCenter.GUICenter.AddListener(rankView, MsgInternalDefine.UIRank);
        var rankings = new GcAllianceRankings
        {
            PageNum = 1,
            Rankings = new[] { new AllianceRankingsMacro { Ranking = 1 }, new AllianceRankingsMacro { Ranking = 2 } },
        };

        MailBoxManager.Instance.OnReceivedMsg(325, rankings);
        MsgCenter.GUICenter.RemoveListener(rankView, MsgInternalDefine.UIRank);

        Assert.Equal(2, RankManager.Instance.ClanRankings.Count);
        Assert.Contains(MsgUIRankDefine.RankClanRefresh, refreshed);
    }

    [Fact]
    public void ClanChatIsKeptOnceAndTheClanViewsAreTold()
    {
        var clanMsgs = new List<MsgUIClanDefine>();
        OnMsgDelegate clanView = msg => clanMsgs.Add(((UIClanMsg)msg).msgType);
        MsgCenter.GUICenter.AddListener(clanView, MsgInternalDefine.UIClan);
        var message = new GcClanMessage(new[] { new ClanMessageChatMacro(7, "a", 1, 0, "hi", 1000) }, null);

        MailBoxManager.Instance.OnReceivedMsg(303, message);
        MailBoxManager.Instance.OnReceivedMsg(303, message);
        MsgCenter.GUICenter.RemoveListener(clanView, MsgInternalDefine.UIClan);

        Assert.Single(MailBoxManager.Instance.ClanEventBox.ChatList);
        Assert.Contains(MsgUIClanDefine.ClanMsgRefreshed, clanMsgs);
    }

    [Fact]
    public void RecordSavedInRmsReadsBackAfterTheStoreRestarts()
    {
        // The record is read first (an earlier boot of the class may have saved one), then set.
        RMS.Instance.GetRecord(RecordDataType.Uid);
        UidTool.UIDInfo.SetUid(5, 7, 9);
        RMS.Instance.SaveRecord(RecordDataType.Uid);
        RMS.Instance.SaveToDisk();

        // Restart: a new store over the file, and the uids forgotten.
        typeof(RMS).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(WelmeRa.PlayerPrefabEx).GetField("_prefabFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UidTool.UIDInfo.SetUid(0, 0, 0);

        RMS.Instance.LoadRecord(RecordDataType.Uid);
        Assert.Equal(5, UidTool.UIDInfo.buildUid);
        Assert.Equal(7, UidTool.UIDInfo.sundryUid);
        Assert.Equal(9, UidTool.UIDInfo.adorningUid);
    }

    [Fact]
    public void TodayInMillisecondsSince1900CountsBackToTodaysMidnight()
    {
        Assert.Equal(DateTime.Today, new DateTime(1900, 1, 1).AddMilliseconds(Toolkit.GetMsFromTodayDateTime()));
    }
}
