/*
 * Holds the client's map data and applies server updates to it. Instance and TargetInstance are
 * two independent, lazily created managers, each with its own MapDataCollection. Each OnReceive
 * handler reads its message's part into CurrentMapData. The whole-map handler also refreshes the
 * player role, achievements and event data, and then marks the data prepared. The static helpers
 * finish game start-up from Instance's data and send the full map data back to the server.
 */
using Record;
using Message;
using UnityEngine;

public class RecordManager
{
    static RecordManager instance;

    static RecordManager targetInstance;
    
    /// <summary>
    /// Process-wide flag that SetIsNewPlayerData sets and OnInitGameFinish clears.
    /// </summary>
    static bool isNewPlayerData = false;

    /// <summary>
    /// Starts true. SetDataNotPrepare clears it, and only OnReceiveWholeMapMessage sets it again.
    /// </summary>
    private bool _IsInitDataPrepare = true;
    
    public bool IsInitDataPrepare
    {
        get { return _IsInitDataPrepare; }
    }

    /// <summary>
    /// Created on the first call without locking. TargetInstance is a separate object, so data read
    /// into one is not visible through the other.
    /// </summary>
    public static RecordManager Instance()
    {
        if (instance == null)
            instance = new RecordManager();
        return instance;
    }

    public void SetDataNotPrepare()
    {
        _IsInitDataPrepare = false;
    }

    public static RecordManager TargetInstance()
    {
        if (targetInstance == null)
            targetInstance = new RecordManager();
        return targetInstance;
    }

    public static void SetIsNewPlayerData()
    {
        isNewPlayerData = true;
    }

    public static bool IsNewPlayerData()
    {
        return isNewPlayerData;
    }

    public RecordManager()
    {

    }

    /// <summary>
    /// Reads the static instance field directly rather than calling Instance(), so Instance() must
    /// already have been called or the nickname line throws NullReferenceException.
    /// </summary>
    public static void OnInitGameFinish()
    {
        MapChangesetCollection.Instance().RecordStartRefeshAndAddMsgTime();
        //先到先发，不管是否全部同步玩具，只要有就发送，否则会覆盖有的玩具。
        if(Level.Instance.PlayerRole.SundriesManager.SyncNewSundry2Server())
            NetMessageCenter.Instance.Flush();

        // Cleared only after the sync and flush above have run.
        isNewPlayerData = false;

        //filling the nickname and title into playerrole from rmsdata
        Level.Instance.PlayerRole.NickName = instance.CurrentMapData.NickName;
        Level.Instance.PlayerRole.CurrTitle = TitleManager.Instance.CurrentPlayerTitleId;
        Level.Instance.PlayerRole.PlayerChallengeSectionType = instance.CurrentMapData.challengeSectionType;
    }

    public static void SendAllMapDataToServer(AbstractNetMessage addationMsg = null)
    {
        CgAllInfo msg = Instance().CurrentMapData.ToNetMessage();
        // With an extra message, the full data is queued and the extra message is sent
        // immediately; without one, the full data itself is sent immediately.
        if (addationMsg != null)
        {
            NetMessageCenter.Instance.AddMessage(msg);
            NetMessageCenter.Instance.SendMessageImmediately(addationMsg);
        }
        else
        {
            NetMessageCenter.Instance.SendMessageImmediately(msg);
        }
    }

    /// <summary>
    /// Being readonly, the collection is never replaced, so references to CurrentMapData held
    /// elsewhere stay the same object across full reloads.
    /// </summary>
    private readonly MapDataCollection _currentMapData = new MapDataCollection();
    public MapDataCollection CurrentMapData
    {
        get
        {
            return _currentMapData;
        }
    }

    /// <summary>
    /// Casts without a type check, unlike the other handlers, so any other message type throws
    /// InvalidCastException. The map data is read first so that FillDataByRoleRecordMacro sees the
    /// new values.
    /// </summary>
    public void OnReceiveWholeMapMessage(IMessage message)
    {
        GcAllInfo msg = (GcAllInfo)message;
        CurrentMapData.ReadFromNetMessage(msg);

        //skip player role and achievements in editor mode
        if (Level.Instance.gameScene.GameMode != SceneBase.GameModeType.Editor)
        {
            //When Initing game, refresh playerrole
            if (Level.Instance.PlayerRole != null)
            {
                Level.Instance.PlayerRole.FillDataByRoleRecordMacro(CurrentMapData);
            }

            //成就系统数据载入
            if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building
            || Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Attack)
            {
                AchievementManager.Instance.LoadFromServer(msg.AchievementRecords, msg.AchievementData);
            }
        }

        if (msg.CurrentEvent != null)
            EventManage.Instance.LoadEventData(msg.CurrentEvent.FristPlayGame, msg.CurrentEvent.EventID, msg.CurrentEvent.ActionID, msg.CurrentEvent.FinishEvent, msg.CurrentEvent.RenameCount); //线性引导初始化

        // Set last, so IsInitDataPrepare turns true only after every step above has finished.
        _IsInitDataPrepare = true;

    }

    public void OnReceiveTroopInfo(IMessage message)
    {
        // This and the handlers below ignore messages of other types instead of throwing.
        if(message is GcTroopInfo)
        {
            GcTroopInfo msg = message as GcTroopInfo;
            CurrentMapData.ReadTroopDataFromNetMessage(msg.TroopProducedRecords);
        }
    }

    public void OnReceiveResourceInfo(IMessage message)
    {
        if(message is GcResourceInfo)
        {
            Message.GcResourceInfo msg = message as Message.GcResourceInfo;
            CurrentMapData.ReadResourceDataFromNetMessage(msg);
        }
    }

    public void OnReceiveChallengeCount(IMessage message)
    {
        if (message is GcRefreshChallengeCount)
        {
            GcRefreshChallengeCount msg = message as GcRefreshChallengeCount;
            // Only the challenge count is replaced; the rest of CurrentMapData is left untouched.
            CurrentMapData.challengeCount = msg.CurChallengeCount;
        }
    }

    public void OnReceiveHeroInfo(IMessage message)
    {
        if(message is GcRecordHeroInfo)
        {
            GcRecordHeroInfo msg = message as GcRecordHeroInfo;
            CurrentMapData.ReadHeroDataFromNetMessage(msg);
        }
    }
}
