/*
 * Keeps the client's lists of common and activity quests in step with the server and sends local
 * quest progress back. Network messages reach the listener set by Init, and each one either
 * rebuilds a list or applies removals, additions and updates to it; the update paths then
 * broadcast UpdateQuest on the GUI channel. Run ticks the quests. The Sync methods turn changed
 * quests, plus common quests reported complete, into outgoing messages for NetMessageCenter. A
 * static stack of stream positions supports the nested length-prefixed records that quest triggers
 * read and write.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class QuestManager
{
    /// <summary>
    /// Both logging hooks have empty bodies, so the DebugLog and LogWarning calls in these files
    /// have no effect.
    /// </summary>
    public static void DebugLog(object log)
    {
    }
    public static void LogWarning(object log)
    {
    }

    private const bool _bDebug = false;

    /// <summary>
    /// Shared by the write and read pairs below: each Begin pushes and its End pops, so calls must
    /// nest in last-in, first-out order, and two records must not be open at once in different
    /// streams.
    /// </summary>
    private static readonly Stack<long> _startPositionStack = new Stack<long>();

    /// <summary>
    /// Reserves room for the record length with a 0 placeholder and remembers where it starts;
    /// EndWriteQuest fills it in.
    /// </summary>
    public static void BeginWriteQuest(MemoryStream stream)
    {
        _startPositionStack.Push(stream.Position);
        RecordHelper.WriteInt(stream, 0);
    }

    public static void EndWriteQuest(MemoryStream stream)
    {
        var endPos = stream.Position;
        // The stored length runs from the start of the placeholder to the current end, so it
        // includes the length field itself. Example: a record begun at 10 and ended at 30 gets 20
        // written at 10, then the stream goes back to 30 so writing continues after the record.
        var startPos = _startPositionStack.Pop();
        stream.Seek(startPos, SeekOrigin.Begin);
        RecordHelper.WriteInt(stream, (int)(endPos - startPos));
        stream.Seek(endPos, SeekOrigin.Begin);
    }

    public static int _len;
    /// <summary>
    /// Because the length counts from the same start as in EndWriteQuest, startPos + _len is the
    /// first byte after the record; that end is pushed for EndReadQuest, and the length is also
    /// left in the static _len.
    /// </summary>
    public static int BeginReadQuest(MemoryStream stream)
    {
        var startPos = stream.Position;
        _len = RecordHelper.ReadInt(stream);
        var endPos = startPos + _len;
        _startPositionStack.Push(endPos);

        return _len;
    }

    /// <summary>
    /// Seeking to the pushed end skips whatever part of the record the caller did not read, such as
    /// data with an unknown version.
    /// </summary>
    public static void EndReadQuest(MemoryStream stream)
    {
        var endPos = _startPositionStack.Pop();
        stream.Seek(endPos, SeekOrigin.Begin);
    }

    private static volatile QuestManager _instance;
    private static readonly object Lock = new object();
    /// <summary>
    /// Double-checked locking: the volatile field and the second null test inside the lock give one
    /// instance even when several threads ask at once.
    /// </summary>
    public static QuestManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (Lock)
                {
                    if (_instance == null)
                    {
                        _instance = new QuestManager();
                    }
                }
            }
            return _instance;
        }
    }

    private QuestManager()
    {
    }

    private readonly List<CommonQuest> _commonQuests = new List<CommonQuest>();
    public List<CommonQuest> CommonQuests
    {
        get
        {
            return _commonQuests;
        }
    }

    private readonly List<ActivityQuest> _activityQuests = new List<ActivityQuest>();
    public List<ActivityQuest> TimeQuests
    {
        get
        {
            return _activityQuests;
        }
    }

    /// <summary>
    /// OnResiveNetMsg receives nothing until this has run.
    /// </summary>
    public void Init()
    {
        MsgCenter.NetworkCenter.AddListener(OnResiveNetMsg, MsgInternalDefine.Network);
    }

    /// <summary>
    /// Reaches only the quests in the two lists at the time of the call, so it must run after they
    /// are filled to cover them.
    /// </summary>
    public void RegisterMsg()
    {
        foreach (var commonQuest in _commonQuests)
        {
            commonQuest.RegisterMsg();
        }

        foreach (var activityQuest in _activityQuests)
        {
            activityQuest.RegisterMsg();
        }
    }

    private void OnResiveNetMsg(MsgBase msg)
    {
        if (this == null) return;
        var message = msg.msgBody as Message.AbstractNetMessage;
        if (message == null) return;
        // Each type code is paired with the message class it is cast to; a body of another class
        // casts to null, which the handlers check, and unlisted codes are ignored.
        switch (message.Type)
        {
            case 601:
                FillCommonQuest(message as Message.GcAllQuestList);
                break;
            case 651:
                FillActivityQuest(message as Message.GcAllActivityQuestList);
                break;
            case 602:
                UpdateCommonQuest(message as Message.GcQuestUpdatedList);
                break;
            case 652:
                UpdateActivityQuest(message as Message.GcActivityQuestUpdatedList);
                break;
        }
    }

    private void FillCommonQuest(Message.GcAllQuestList msg)
    {
        // The list is cleared before the null checks, so a null message or quest list leaves no
        // common quests; unlike the update paths, a fill broadcasts nothing.
        _commonQuests.Clear();
        if (msg == null || msg.QuestList == null) return;
        for (var i = 0; i < msg.QuestList.Length; i++)
        {
            DebugLog("fill common quest " + msg.QuestList[i].QuestId);
            var quest = new CommonQuest(msg.QuestList[i].QuestId, msg.QuestList[i].QuestId);
            quest.Init();
            // A quest that fails IsValid after Init is dropped without notice; only a valid one
            // gets CanClaim and data.
            if (quest.IsValid())
            {
                quest.missionComplete = msg.QuestList[i].CanClaim;
                quest.ResetByData(msg.QuestList[i].Data);
                _commonQuests.Add(quest);
            }
        }
    }

    private void UpdateCommonQuest(Message.GcQuestUpdatedList msg)
    {
        if (msg == null)
            return;

        if (msg.RemovedList != null)
        {
            // Removals run before additions, so an id in both lists ends up present as a newly
            // built quest. After RemoveAt, i-- makes the next pass check the element that slid
            // into slot i. Example: removing B from [A, B, C] at index 1 moves C into 1, and i
            // returns to 1 to test it.
            for (var i = 0; i < _commonQuests.Count; i++)
            {
                for (var j = 0; j < msg.RemovedList.Length; j++)
                {
                    if (_commonQuests[i].runId == msg.RemovedList[j])
                    {
                        DebugLog("remove common quest " + _commonQuests[i].runId);
                        _commonQuests.RemoveAt(i--);
                        break;
                    }
                }
            }
        }
        if (msg.AddedOrUpdatedList != null)
        {
            for (var i = 0; i < msg.AddedOrUpdatedList.Length; i++)
            {
                // The message's QuestId is matched against runId through GetCommonQuest; a match
                // is updated in place.
                var quest = GetCommonQuest(msg.AddedOrUpdatedList[i].QuestId);
                if (quest != null)
                {
                    DebugLog("update common quest " + msg.AddedOrUpdatedList[i].QuestId);
                    quest.missionComplete = msg.AddedOrUpdatedList[i].CanClaim;
                    quest.ResetByData(msg.AddedOrUpdatedList[i].Data);
                }
                else
                {
                    DebugLog("add new common quest " + msg.AddedOrUpdatedList[i].QuestId);
                    // Newly added quests take CanClaim and Data from the message, like
                    // those built by FillCommonQuest.
                    quest = new CommonQuest(msg.AddedOrUpdatedList[i].QuestId, msg.AddedOrUpdatedList[i].QuestId);
                    quest.Init();
                    if (quest.IsValid())
                    {
                        quest.missionComplete = msg.AddedOrUpdatedList[i].CanClaim;
                        quest.ResetByData(msg.AddedOrUpdatedList[i].Data);
                        _commonQuests.Add(quest);
                    }
                }
            }
        }
        // Sent after every update message, even one whose lists were null or empty.
        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.UpdateQuest, this));
    }

    private void FillActivityQuest(Message.GcAllActivityQuestList msg)
    {
        _activityQuests.Clear();
        if (msg == null || msg.QuestList == null) return;
        for (var i = 0; i < msg.QuestList.Length; i++)
        {
            var quest = new ActivityQuest(msg.QuestList[i].InstId, msg.QuestList[i].QuestId, msg.QuestList[i].StartTime, msg.QuestList[i].OverTime);
            quest.Init();
            if (quest.IsValid())
            {
                quest.missionComplete = msg.QuestList[i].CanClaim;
                quest.ResetByData(msg.QuestList[i].Data);
                _activityQuests.Add(quest);
            }
        }
    }

    private void UpdateActivityQuest(Message.GcActivityQuestUpdatedList msg)
    {
        if (msg == null)
            return;

        if (msg.RemovedList != null)
        {
            for (var i = 0; i < _activityQuests.Count; i++)
            {
                for (var j = 0; j < msg.RemovedList.Length; j++)
                {
                    if (_activityQuests[i].runId == msg.RemovedList[j])
                    {
                        _activityQuests.RemoveAt(i--);
                        break;
                    }
                }
            }
        }
        if (msg.AddedOrUpdatedList != null)
        {
            for (var i = 0; i < msg.AddedOrUpdatedList.Length; i++)
            {
                // Activity quests are matched by InstId, the value FillActivityQuest passes first
                // to the constructor, not by QuestId.
                var quest = GetActivityQuest(msg.AddedOrUpdatedList[i].InstId);
                if (quest != null)
                {
                    DebugLog("update activity quest " +msg.AddedOrUpdatedList[i].InstId);
                    quest.missionComplete = msg.AddedOrUpdatedList[i].CanClaim;
                    quest.ResetByData(msg.AddedOrUpdatedList[i].Data);
                }
                else
                {
                    DebugLog("add new activity quest " + msg.AddedOrUpdatedList[i].InstId);
                    quest = new ActivityQuest(msg.AddedOrUpdatedList[i].InstId, msg.AddedOrUpdatedList[i].QuestId, msg.AddedOrUpdatedList[i].StartTime, msg.AddedOrUpdatedList[i].OverTime);
                    quest.Init();
                    if (quest.IsValid())
                    {
                        quest.missionComplete = msg.AddedOrUpdatedList[i].CanClaim;
                        quest.ResetByData(msg.AddedOrUpdatedList[i].Data);
                        _activityQuests.Add(quest);
                    }
                }
            }
        }
        MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.UpdateQuest, this));
    }

    public CommonQuest GetCommonQuest(long runId)
    {
        for (var i = 0; i < _commonQuests.Count; i++)
        {
            if (_commonQuests[i].runId == runId)
            {
                return _commonQuests[i];
            }
        }
        return null;
    }

    public ActivityQuest GetActivityQuest(long runId)
    {
        for (var i = 0; i < _activityQuests.Count; i++)
        {
            if (_activityQuests[i].runId == runId)
            {
                return _activityQuests[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Run ids handed in by AddCompleteCommonQuest; SyncCommonQuestData reads them and clears the
    /// list at its end, whether or not they matched a quest. Duplicates are kept.
    /// </summary>
    private readonly List<long> _notSyncCompleteCommonQuests = new List<long>();
    public void AddCompleteCommonQuest(long runId)
    {
        _notSyncCompleteCommonQuests.Add(runId);
    }

    public void SyncCommonQuestData()
    {
        var list = new List<Message.QuestMacro>();
        for (var i = 0; i < _commonQuests.Count; i++)
        {
            var quest = _commonQuests[i];
            // A quest is sent as completed only if it is flagged missionComplete and its runId is
            // pending. It then goes with true and no data, and continue skips the data check, so
            // its changed flag stays set for a later sync.
            if (quest.missionComplete)
            {
                var hasInstId = false;
                foreach (var instId in _notSyncCompleteCommonQuests)
                {
                    if (instId == quest.runId)
                    {
                        hasInstId = true;
                        break;
                    }
                }
                if (hasInstId)
                {
                    DebugLog("missionComplete quest " + quest.questId);
                    list.Add(new Message.QuestMacro((int)quest.runId, true, null));
                    continue;
                }
            }
            // The flag is reset as the data is queued, so each change is reported once.
            if (quest.IsDataChanged())
            {
                quest.ResetDataChanged();
                DebugLog("IsDataChanged quest " + quest.questId);
                list.Add(new Message.QuestMacro((int)quest.runId, quest.missionComplete, quest.GetData()));
            }
        }
        // All common quest updates go out together in one CgUpdateQuest, and nothing is queued
        // when the list is empty.
        if (list.Count > 0)
        {
            var message = new Message.CgUpdateQuest(MapDataCollection.PlayerId, list.ToArray());
            NetMessageCenter.Instance.AddMessage(message);
        }
        _notSyncCompleteCommonQuests.Clear();
    }

    public void SyncActivityQuestData()
    {
        // Unlike common quests, each changed activity quest is queued as its own
        // CgUpdateActivityQuest, with false and two zeros in the macro.
        for (var i = 0; i < _activityQuests.Count; i++)
        {
            var quest = _activityQuests[i];
            if (quest.IsDataChanged())
            {
                quest.ResetDataChanged();
                var questMacro = new Message.ActivityQuestMacro(quest.runId, quest.questId, false, quest.GetData(), 0, 0);
                var message = new Message.CgUpdateActivityQuest(MapDataCollection.PlayerId, questMacro);
                NetMessageCenter.Instance.AddMessage(message);
                DebugLog("SyncActivityQuestData" + message);
            }
        }
    }

    public void ClaimCommonQuest(long runId)
    {
        var quest = GetCommonQuest(runId);
        if (quest != null)
        {
            quest.ClaimQuest();
        }
    }

    public void ClaimActivityQuest(long runId)
    {
        var quest = GetActivityQuest(runId);
        if (quest != null)
        {
            quest.ClaimQuest();
        }
    }

    /// <summary>
    /// Counts quests that are complete but not yet claimed. Example: three complete quests with one
    /// claimed give 2.
    /// </summary>
    public int CommonQuestCompletCount
    {
        get
        {
            var count = 0;
            for (var i = 0; i < CommonQuests.Count; i++)
            {
                if (CommonQuests[i].missionComplete && !CommonQuests[i].hasClaimed)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public int TimeQuestCompletCount
    {
        get
        {
            var count = 0;
            for (var i = 0; i < TimeQuests.Count; i++)
            {
                if (TimeQuests[i].missionComplete && !TimeQuests[i].hasClaimed)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public void Run()
    {
        if (_commonQuests != null)
        {
            foreach (CommonQuest commonQuest in _commonQuests)
            {
                commonQuest.Run();
            }
        }
        if (_activityQuests != null)
        {
            foreach (var activityQuest in _activityQuests)
            {
                activityQuest.Run();
            }
        }
    }
}
