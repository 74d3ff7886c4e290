/*
 * Tracks pending changes in a Building-mode map session and turns them into queued network
 * messages. Single int values, keyed by change type plus a sub-key, are stored in a private list
 * of events that remember whether they changed. Flush2 is the main pass: it sends the changed
 * values, building and adornment moves, resource collections and soldier training, then rewrites
 * the local map record. OnStartRefeshAndAddMsg and Flush2 bracket that pass through a flag that
 * other code can poll, and lastSendTime drives IsTimeToSend. Most methods read the scene through
 * Level.Instance, so they need a loaded level with a PlayerRole.
 */
using System;
using System.Collections.Generic;
using Message;
using UnityEngine;
public class MapChangesetCollection
{
    public enum ChangestValueType
    {
        currentActiveHero,
        skillCount,
        equipIdx
    }
    /// <summary>
    /// One tracked int value, identified by the pair (t, st), plus a dirty flag that the sync
    /// passes read and reset.
    /// </summary>
    private class ChangeValueEvent
    {
        public readonly ChangestValueType t;
        public readonly int st;
        private bool _changed = false;
        private int _valueInt = 0;
        private float _valueFloat = 0f;
        /// <summary>
        /// The setter marks the event changed only when the new value differs from the stored one.
        /// Setting a value back to its earlier value leaves the flag set until Clear is called.
        /// </summary>
        public int valueInt
        {
            get
            {
                return this._valueInt;
            }
            set
            {
                if (!this._valueInt.Equals(value))
                {
                    this._changed = true;
                }
                this._valueInt = value;
            }
        }
        /// <summary>
        /// The constructor stores the value without marking it changed. A key's first SetValue
        /// therefore creates a clean event, and only a later, different value makes it pending.
        /// </summary>
        public ChangeValueEvent(ChangestValueType t, int st, int v)
        {
            this.t = t;
            this.st = st;
            this._valueInt = v;
        }
        public bool IsChanged()
        {
            return this._changed;
        }
        public void Clear()
        {
            this._changed = false;
        }
    }
    /// <summary>
    /// Holds the events and the skill-recovery batch built from them. At most one event exists per
    /// (t, subType) pair, because SetValue updates a match before it adds anything.
    /// </summary>
    private class ChangeValueList
    {
        private readonly List<MapChangesetCollection.ChangeValueEvent> _list = new List<MapChangesetCollection.ChangeValueEvent>();
        private readonly List<RecoverHeroSkillMacro> _recoverHeroSkills = new List<RecoverHeroSkillMacro>();
        /// <summary>
        /// Drops every event, both pending and clean. The recover-skill list is left as it is.
        /// </summary>
        public void Clean()
        {
            this._list.Clear();
        }
        /// <summary>
        /// Does a linear search on both the type and the sub-key. It returns null when nothing
        /// matches.
        /// </summary>
        private MapChangesetCollection.ChangeValueEvent GetEvent(MapChangesetCollection.ChangestValueType t, int subType)
        {
            for (int i = 0; i < this._list.Count; i++)
            {
                if (this._list[i].t == t && this._list[i].st == subType)
                {
                    return this._list[i];
                }
            }
            return null;
        }
        public void SetValue(MapChangesetCollection.ChangestValueType t, int subType, int v)
        {
            MapChangesetCollection.ChangeValueEvent changeValueEvent = this.GetEvent(t, subType);
            if (changeValueEvent != null)
            {
                changeValueEvent.valueInt = v;
                return;
            }
            this._list.Add(new MapChangesetCollection.ChangeValueEvent(t, subType, v));
        }
        public void ClearChangeValue(MapChangesetCollection.ChangestValueType t, int subType)
        {
            MapChangesetCollection.ChangeValueEvent changeValueEvent = this.GetEvent(t, subType);
            if (changeValueEvent != null)
            {
                changeValueEvent.Clear();
            }
        }
        /// <summary>
        /// Returns 0 for a key that was never set, so callers cannot tell a missing key from a
        /// stored 0.
        /// </summary>
        public int GetValueInt(MapChangesetCollection.ChangestValueType t, int subType)
        {
            MapChangesetCollection.ChangeValueEvent changeValueEvent = this.GetEvent(t, subType);
            if (changeValueEvent != null)
            {
                return changeValueEvent.valueInt;
            }
            return 0;
        }
        /// <summary>
        /// Builds recover entries from the changed skillCount events and clears those events' flags
        /// without sending anything. The sub-key is split by HeroBase.DebinHeroAndSkillType into a
        /// hero and a skill number.
        /// </summary>
        public void CollectChangeSkillCountEvents()
        {
            // Any entries left from an earlier collect or sync are discarded here.
            this._recoverHeroSkills.Clear();
            for (int i = 0; i < this._list.Count; i++)
            {
                MapChangesetCollection.ChangeValueEvent changeValueEvent = this._list[i];
                if (changeValueEvent.t == MapChangesetCollection.ChangestValueType.skillCount && changeValueEvent.IsChanged())
                {
                    int heroName;
                    int num;
                    HeroBase.DebinHeroAndSkillType(changeValueEvent.st, out heroName, out num);
                    HeroBase heroByType = Level.Instance.PlayerRole.heroSummonManager.GetHeroByType((AutoGenerate.Type.HeroName)heroName);
                    if (heroByType != null)
                    {
                        SkillInfo skillInfo = heroByType.GetSkillInfo(num);
                        if (skillInfo != null)
                        {
                            // The cooldown start value is divided by 1000 with integer division,
                            // so 12345 becomes 12.
                            this._recoverHeroSkills.Add(new RecoverHeroSkillMacro(heroName, false, 0, new HeroSkillInfoMacro(skillInfo.heroSkillType, skillInfo.skillAvailableCount, skillInfo.skillCollDownStartTimer / 1000L)));
                        }
                    }
                    // The flag is cleared even when the hero or skill lookup fails, so that change
                    // is dropped instead of retried.
                    changeValueEvent.Clear();
                }
            }
        }
        /// <summary>
        /// Returns the live list, not a copy, so its contents change on the next collect or sync
        /// call.
        /// </summary>
        public List<RecoverHeroSkillMacro> GetRecoverHeroSkills()
        {
            return this._recoverHeroSkills;
        }
        /// <summary>
        /// Sends every pending value in one pass. Active hero and equip changes each queue their
        /// own message, while skill changes are gathered into one batch that is queued after the
        /// loop.
        /// </summary>
        public void SyncChangeValues2Server()
        {
            this._recoverHeroSkills.Clear();
            for (int i = 0; i < this._list.Count; i++)
            {
                MapChangesetCollection.ChangeValueEvent changeValueEvent = this._list[i];
                switch (changeValueEvent.t)
                {
                    case MapChangesetCollection.ChangestValueType.currentActiveHero:
                        // A changed value of 0 or less is not sent and its flag stays set, so it
                        // remains pending for later passes.
                        if (changeValueEvent.IsChanged() && changeValueEvent.valueInt > 0)
                        {
                            CgChangeActiveHero cgChangeActiveHero = (CgChangeActiveHero)MessageFactory.NewMessage(MessageType.CG_CHANGE_ACTIVE_HERO);
                            cgChangeActiveHero.PlayerId = MapDataCollection.PlayerId;
                            cgChangeActiveHero.CurrentActiveHeroName = changeValueEvent.valueInt;
                            NetMessageCenter.Instance.AddMessage(cgChangeActiveHero);
                            changeValueEvent.Clear();
                        }
                        break;
                    case MapChangesetCollection.ChangestValueType.skillCount:
                        if (changeValueEvent.IsChanged())
                        {
                            int heroName;
                            int num;
                            HeroBase.DebinHeroAndSkillType(changeValueEvent.st, out heroName, out num);
                            HeroBase heroByType = Level.Instance.PlayerRole.heroSummonManager.GetHeroByType((AutoGenerate.Type.HeroName)heroName);
                            if (heroByType != null)
                            {
                                SkillInfo skillInfo = heroByType.GetSkillInfo(num);
                                if (skillInfo != null)
                                {
                                    this._recoverHeroSkills.Add(new RecoverHeroSkillMacro(heroName, false, 0, new HeroSkillInfoMacro(skillInfo.heroSkillType, skillInfo.skillAvailableCount, skillInfo.skillCollDownStartTimer / 1000L)));
                                }
                            }
                            changeValueEvent.Clear();
                        }
                        break;
                    case MapChangesetCollection.ChangestValueType.equipIdx:
                        if (changeValueEvent.IsChanged())
                        {
                            // For equip events the sub-key is the hero type and the value is the
                            // equip index.
                            int heroType = changeValueEvent.st;
                            CgSwitchHeroEquip message = new CgSwitchHeroEquip(MapDataCollection.PlayerId, heroType, changeValueEvent.valueInt);
                            NetMessageCenter.Instance.AddMessage(message);
                            changeValueEvent.Clear();
                        }
                        break;
                }
            }
            // At most one recover-skill message goes out per pass, and only if at least one skill
            // entry was built.
            if (this._recoverHeroSkills.Count > 0)
            {
                CgRecoverHeroSkill message2 = new CgRecoverHeroSkill(MapDataCollection.PlayerId, this._recoverHeroSkills.ToArray());
                NetMessageCenter.Instance.AddMessage(message2);
                this._recoverHeroSkills.Clear();
            }
        }
    }
    private const bool debug_sendAllInfo = false;
    /// <summary>
    /// Created lazily by Instance() on its first call.
    /// </summary>
    private static MapChangesetCollection instance;
    public RecordMessageEncoder encoder = new RecordMessageEncoder();
    private bool Step2Finish;
    private long lastSendTime;
    private bool _refreshAndMsgEnd = true;
    private bool isPrepare;
    private readonly List<MoveBuildingMacro> _moveBuildingMacros = new List<MoveBuildingMacro>();
    private readonly List<MoveBuildingMacro> _moveAdorningMacros = new List<MoveBuildingMacro>();
    private readonly MapChangesetCollection.ChangeValueList _changeValueEventList = new MapChangesetCollection.ChangeValueList();
    public MapChangesetCollection()
    {
    }
    public static MapChangesetCollection Instance()
    {
        if (MapChangesetCollection.instance == null)
        {
            MapChangesetCollection.instance = new MapChangesetCollection();
        }
        return MapChangesetCollection.instance;
    }
    /// <summary>
    /// Sets the send timer only while it is still 0, so the first Update starts the clock and later
    /// calls leave it alone.
    /// </summary>
    public void Update()
    {
        if (this.lastSendTime == 0L)
        {
            this.lastSendTime = TimerManager.GetMillisecondFromNow();
        }
    }
    /// <summary>
    /// Starts true. OnStartRefeshAndAddMsg sets it to false and the end of Flush2 sets it back to
    /// true, and every set is logged.
    /// </summary>
    private bool isRefeshAndAddMsgEnd
    {
        get
        {
            return this._refreshAndMsgEnd;
        }
        set
        {
            Debug.Log("set isRefeshAndAddMsgEnd to:" + value);
            this._refreshAndMsgEnd = value;
        }
    }
    public bool IsRefeshAndAddMessageEnd()
    {
        return this.isRefeshAndAddMsgEnd;
    }
    /// <summary>
    /// True once more than 90000 ms have passed since lastSendTime, which Update, Flush2 and
    /// RecordStartRefeshAndAddMsgTime set.
    /// </summary>
    public bool IsTimeToSend()
    {
        return TimerManager.GetPassedTimeByMillisecondSafe(this.lastSendTime) > 90000L;
    }
    public void OnStartRefeshAndAddMsg()
    {
        this.RecordStartRefeshAndAddMsgTime();
        this.isRefeshAndAddMsgEnd = false;
    }
    public void RecordStartRefeshAndAddMsgTime()
    {
        this.lastSendTime = TimerManager.GetMillisecondFromNow();
    }
    /// <summary>
    /// Does nothing while an event is running or outside Building mode. Otherwise it saves the
    /// level, queues the optional msg and flushes, so msg leaves in the same flush.
    /// </summary>
    public void RefeshAndSendToServer(AbstractNetMessage msg = null)
    {
        if (EventManage.Instance.GetEventRun)
        {
            return;
        }
        SceneBase.GameModeType gameMode = Level.Instance.gameScene.GameMode;
        if (gameMode != SceneBase.GameModeType.Building)
        {
            return;
        }
        Level.Instance.LevelSave2Server();
        if (msg != null)
        {
            NetMessageCenter.Instance.AddMessage(msg);
        }
        NetMessageCenter.Instance.Flush();
    }
    /// <summary>
    /// Picks the crystal-speedup form with its cost when the current crystal context is a training
    /// speedup, and the time-based form with cost 0 otherwise. A null message from the encoder is
    /// skipped.
    /// </summary>
    public void SyncSoldierProducing()
    {
        AbstractNetMessage abstractNetMessage;
        if (ResourceManager.costCrystalsContex.costEventType == RecordMessageEncoder.CostCrystalsEventType.speedupTrain)
        {
            abstractNetMessage = MapChangesetCollection.Instance().encoder.CreateAndFillFinishTrainMessage(ResourceManager.costCrystalsContex.cost, RecordMessageEncoder.FinishTrainType.costCrystals);
        }
        else
        {
            abstractNetMessage = MapChangesetCollection.Instance().encoder.CreateAndFillFinishTrainMessage(0, RecordMessageEncoder.FinishTrainType.byTime);
        }
        if (abstractNetMessage != null)
        {
            NetMessageCenter.Instance.AddMessage(abstractNetMessage);
        }
    }
    /// <summary>
    /// The send timer is reset before the inactive check, so a skipped flush still restarts the
    /// 90000 ms interval.
    /// </summary>
    public void Flush2()
    {
        this.lastSendTime = TimerManager.GetMillisecondFromNow();
        if (PlayerNetStateManager.getInstance().IsInactive())
        {
            if (NetMessageCenter.EnableLog)
            {
                DebugLog.Log("-----------player not inactive, ingore flush data-----------");
            }
            return;
        }
        // SyncBuildingPosition runs before RefreshMapRecord, so its comparisons see the map record
        // as it stood before this flush rewrites it.
        this.SyncChangeValues2Server();
        this.SyncBuildingPosition();
        this.SyncCollectEvent();
        this.SyncSoldierProducing();
        this.RefreshMapRecord();
        this.isRefeshAndAddMsgEnd = true;
        if (NetMessageCenter.EnableLog)
        {
            DebugLog.Log("-----------On flush Data End-----------");
        }
    }
    /// <summary>
    /// Updates hero skill cooldowns and the role's hero record. Then, in Building mode only, it
    /// reconciles building and adornment records by matching Uid against each object's id.
    /// </summary>
    public void RefreshMapRecord()
    {
        MapDataCollection currentMapData = RecordManager.Instance().CurrentMapData;
        Level.Instance.PlayerRole.heroSummonManager.UpdateSkillCollDown();
        Level.Instance.PlayerRole.FillRoleHeroMacord(currentMapData.roleRecord);
        if (Level.Instance != null && Level.Instance.gameScene != null && Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && Level.Instance.PlayerRole != null)
        {
            foreach (BuildingBase current in Level.Instance.PlayerRole.BuildingList)
            {
                RecordBuildingInfoMacro recordBuildingInfoMacro = null;
                foreach (RecordBuildingInfoMacro current2 in currentMapData.buildingRecords)
                {
                    if (current2.Uid == current.id)
                    {
                        recordBuildingInfoMacro = current2;
                        break;
                    }
                }
                // A building with no record gets a new one, and a matched record is refreshed in
                // place. Records with no matching building are left untouched.
                if (recordBuildingInfoMacro == null)
                {
                    currentMapData.buildingRecords.Add(current.GetBuildingInfoMacro());
                }
                else
                {
                    current.RefreshBuildingInfoMacro(recordBuildingInfoMacro);
                }
            }
            foreach (AdorningBase current3 in Level.Instance.PlayerRole.AdorningManager.AdorningList)
            {
                RecordAdorningMacro recordAdorningMacro = null;
                foreach (RecordAdorningMacro current4 in currentMapData.adorningRecords)
                {
                    if (current4.Uid == current3.id)
                    {
                        recordAdorningMacro = current4;
                        break;
                    }
                }
                if (recordAdorningMacro == null)
                {
                    currentMapData.adorningRecords.Add(current3.GetAdorningInfoMacro());
                }
                else
                {
                    current3.RefreshAdorningInfoMacro(recordAdorningMacro);
                }
            }
        }
    }
    /// <summary>
    /// Gathers the unsynced collect data from each resource building, skipping other buildings and
    /// null results, and sends it all in one message.
    /// </summary>
    public void SyncCollectEvent()
    {
        List<CollectResourceMacro> list = new List<CollectResourceMacro>();
        foreach (BuildingBase current in Level.Instance.PlayerRole.BuildingList)
        {
            BuildingResourceBase buildingResourceBase = current as BuildingResourceBase;
            if (buildingResourceBase != null)
            {
                CollectResourceMacro notSyncCollectEventData = buildingResourceBase.GetNotSyncCollectEventData();
                if (notSyncCollectEventData != null)
                {
                    list.Add(notSyncCollectEventData);
                }
            }
        }
        if (list.Count > 0)
        {
            CgCollectResources cgCollectResources = new CgCollectResources(MapDataCollection.PlayerId, list.ToArray());
            NetMessageCenter.Instance.AddMessage(cgCollectResources);
        }
    }
    /// <summary>
    /// Finds the buildings and adornments whose recorded position differs from their
    /// CurSelOriginalPos and queues one move message per kind. It also updates those records along
    /// the way.
    /// </summary>
    public void SyncBuildingPosition()
    {
        MapDataCollection currentMapData = RecordManager.Instance().CurrentMapData;
        // These lists are fields that get reused, so they are cleared first. ToArray then copies
        // them into the outgoing messages.
        this._moveBuildingMacros.Clear();
        this._moveAdorningMacros.Clear();
        foreach (BuildingBase current in Level.Instance.PlayerRole.BuildingList)
        {
            RecordBuildingInfoMacro recordBuildingInfoMacro = null;
            foreach (RecordBuildingInfoMacro current2 in currentMapData.buildingRecords)
            {
                if (current2.Uid == current.id)
                {
                    recordBuildingInfoMacro = current2;
                    break;
                }
            }
            // A building that has no record yet gets a new record, and its position is always
            // reported as a move.
            if (recordBuildingInfoMacro == null)
            {
                recordBuildingInfoMacro = current.GetBuildingInfoMacro();
                currentMapData.buildingRecords.Add(recordBuildingInfoMacro);
                this._moveBuildingMacros.Add(new MoveBuildingMacro(recordBuildingInfoMacro.Uid, recordBuildingInfoMacro.Position_x, recordBuildingInfoMacro.Position_z));
            }
            else
            {
                float position_x = recordBuildingInfoMacro.Position_x;
                // It is skipped only when both x and z match exactly under float Equals. For
                // example, a record at (3, 5) with an original position of (3, 6) fails on z, so
                // it is refreshed and reported.
                if (position_x.Equals(current.CurSelOriginalPos.x))
                {
                    float position_z = recordBuildingInfoMacro.Position_z;
                    if (position_z.Equals(current.CurSelOriginalPos.z))
                    {
                        continue;
                    }
                }
                current.RefreshBuildingInfoMacro(recordBuildingInfoMacro);
                this._moveBuildingMacros.Add(new MoveBuildingMacro(recordBuildingInfoMacro.Uid, recordBuildingInfoMacro.Position_x, recordBuildingInfoMacro.Position_z));
            }
        }
        if (this._moveBuildingMacros.Count > 0)
        {
            CgMoveBuilding cgMoveBuilding = new CgMoveBuilding(MapDataCollection.PlayerId, this._moveBuildingMacros.ToArray());
            NetMessageCenter.Instance.AddMessage(cgMoveBuilding);
        }
        // Adornments follow the same rules as buildings and reuse MoveBuildingMacro for their
        // entries.
        foreach (AdorningBase current3 in Level.Instance.PlayerRole.AdorningManager.AdorningList)
        {
            RecordAdorningMacro recordAdorningMacro = null;
            foreach (RecordAdorningMacro current4 in currentMapData.adorningRecords)
            {
                if (current4.Uid == current3.id)
                {
                    recordAdorningMacro = current4;
                    break;
                }
            }
            if (recordAdorningMacro == null)
            {
                recordAdorningMacro = current3.GetAdorningInfoMacro();
                currentMapData.adorningRecords.Add(recordAdorningMacro);
                this._moveAdorningMacros.Add(new MoveBuildingMacro(recordAdorningMacro.Uid, recordAdorningMacro.Position_x, recordAdorningMacro.Position_z));
            }
            else
            {
                float position_x = recordAdorningMacro.Position_x;
                if (position_x.Equals(current3.CurSelOriginalPos.x))
                {
                    float position_z = recordAdorningMacro.Position_z;
                    if (position_z.Equals(current3.CurSelOriginalPos.z))
                    {
                        continue;
                    }
                }
                current3.RefreshAdorningInfoMacro(recordAdorningMacro);
                this._moveAdorningMacros.Add(new MoveBuildingMacro(recordAdorningMacro.Uid, recordAdorningMacro.Position_x, recordAdorningMacro.Position_z));
            }
        }
        if (this._moveAdorningMacros.Count > 0)
        {
            CgMoveAdorning cgMoveAdorning = new CgMoveAdorning(MapDataCollection.PlayerId, this._moveAdorningMacros.ToArray());
            NetMessageCenter.Instance.AddMessage(cgMoveAdorning);
        }
        // The layout-changed message is queued separately from the move lists, based only on the
        // level's own check.
        if (Level.Instance.IsBuildLayoutChanged())
        {
            CgLayoutChanged message = new CgLayoutChanged(MapDataCollection.PlayerId);
            NetMessageCenter.Instance.AddMessage(message);
        }
    }
    /// <summary>
    /// The public change-value methods forward to the private list. Values set here go out on the
    /// next Flush2 or are gathered by CollectChangeSkillCountEvents.
    /// </summary>
    public void SetChangeValueInt(MapChangesetCollection.ChangestValueType t, int subType, int v)
    {
        this._changeValueEventList.SetValue(t, subType, v);
    }
    public void CleanChangeValueInt(MapChangesetCollection.ChangestValueType t, int subType)
    {
        this._changeValueEventList.ClearChangeValue(t, subType);
    }
    public int GetChangeValueInt(MapChangesetCollection.ChangestValueType t, int subType)
    {
        return this._changeValueEventList.GetValueInt(t, subType);
    }
    public void Clean()
    {
        this._changeValueEventList.Clean();
    }
    public void CollectChangeSkillCountEvents()
    {
        this._changeValueEventList.CollectChangeSkillCountEvents();
    }
    public List<RecoverHeroSkillMacro> GetRecoverHeroSkills()
    {
        return this._changeValueEventList.GetRecoverHeroSkills();
    }
    private void SyncChangeValues2Server()
    {
        this._changeValueEventList.SyncChangeValues2Server();
    }
}
