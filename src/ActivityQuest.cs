/*
 * Defines a quest that runs within an activity's time window and is built from the activity quest
 * tables. Init looks up the definition by questId and copies its bonus gold, energy, crystal,
 * troops and item list into a QuestReword. It then creates one trigger per target and registers
 * all of them for messages. Completion sends the quest's serialized progress straight to the
 * server. Claiming syncs local data first, then waits for a reply that OnParseClaimResult turns
 * into 0 or -1 for the base class's OnClaimResult.
 */
using System.Collections.Generic;
using AutoGenerate.Data;
using Message;

/// <summary>
/// 活动任务.(世界活动,系统活动)
/// </summary>
public class ActivityQuest : Quest {
    protected ActivityQuestDefine _questDefine;
    protected QuestReword _questReword;
    /// <summary>
    /// Both times are set only by the constructor; in this class only the end time is read back,
    /// through GetEndTimeSec.
    /// </summary>
    protected int _startTimeSec;
    protected int _endTimeSec;

    public ActivityQuest(long runId, long questId, int startTimeSec, int endTimeSec) : base(runId, questId) {
        _startTimeSec = startTimeSec;
        _endTimeSec = endTimeSec;
    }

    /// <summary>
    /// GetData writes this value ahead of the quest's data, and ResetByData skips any stored data
    /// whose version differs from it.
    /// </summary>
    protected override int Version {
        get {
            return 1;
        }
    }

    public override void Init() {
        // A negative questId leaves _questDefine null, so IsValid returns false and no reward or
        // triggers are built.
        if (questId < 0) {
            return;
        }
        _questDefine = CharacterDefineData.Instance.Manager.ActivityQuestDefineData.GetPropertyByKeyName(questId);
        if (_questDefine == null) {
            QuestManager.LogWarning("questId " + questId + " not found.");
            return;
        }

        _questReword = new QuestReword();
        _questReword.gold = _questDefine.BonusGold;
        _questReword.energy = _questDefine.BonusEnergy;
        _questReword.crystal = _questDefine.BonusCrystal;
        // Soldier types and counts are paired by index, so BonusSoldierNums is read at each index
        // of BonusSoldierTypes.
        if (_questDefine.BonusSoldierTypes != null && _questDefine.BonusSoldierTypes.Length > 0) {
            _questReword.troops = new QuestReword.TroopData[_questDefine.BonusSoldierTypes.Length];
            for (int i = 0; i < _questReword.troops.Length; i++) {
                _questReword.troops[i] = new QuestReword.TroopData();
                _questReword.troops[i].type = _questDefine.BonusSoldierTypes[i];
                _questReword.troops[i].num = _questDefine.BonusSoldierNums[i];
            }
        }
        if (_questDefine.BonusItems != null) {
            // BonusItems is a comma-separated list of "id:count" pairs. For example, "1001:2,0"
            // yields one item with ItemId 1001 and Count 2. Entries equal to "-1" or "0", and
            // entries without a colon, are skipped.
            string[] items = _questDefine.BonusItems.Split(',');
            foreach (string s in items) {
                if (s.Equals("-1") || s.Equals("0")) {
                    continue;
                }
                string[] contents = s.Split(':');
                if (contents.Length < 2) {
                    continue;
                }
                // The list is created lazily, so itemDatas stays null when no entry parses, and
                // CanClaim then skips the bag check.
                if (_questReword.itemDatas == null) {
                    _questReword.itemDatas = new List<Message.ItemMacro>();
                }
                Message.ItemMacro itemMacro = new Message.ItemMacro();
                itemMacro.ItemId = int.Parse(contents[0]);
                itemMacro.Count = int.Parse(contents[1]);
                _questReword.itemDatas.Add(itemMacro);
            }
        }

        if (_questDefine.Targets != null && _questDefine.Targets.Length > 0) {
            _questTriggers = new QuestTrigger[_questDefine.Targets.Length];
            for (int i = 0; i < _questTriggers.Length; i++) {
                // Each target key selects a target definition whose trigger type, target and
                // target count configure the trigger built by the factory.
                ActivityQuestTargetDefine triggerDefine = CharacterDefineData.Instance.Manager.ActivityQuestTargetDefineData.GetPropertyByKeyName(_questDefine.Targets[i]);
                _questTriggers[i] = QuestTriggerFactory.CreateQuestTrigger(this, _questDefine.Targets[i], triggerDefine.QuestTriggerType, triggerDefine.Target, triggerDefine.TargetNum);
                _questTriggers[i].Init();
                _questTriggers[i].TitleId = "-1";
            }
        }

        // The title comes from the definition's own TitleId, unlike CommonQuest, which takes it
        // from the first trigger.
        _title = LeLocalization.Dynamic.Get(_questDefine.TitleId);
        _description = LeLocalization.Dynamic.Get(_questDefine.DescriptionId);
        // Registration comes only after every trigger has been created and initialised.
        RegisterMsg();
    }

    public override bool IsValid() {
        return _questDefine != null;
    }

    public override int sortType {
        get {
            return  _questDefine != null ? (int)_questDefine.QuestSortType : -1;
        }
    }

    public override QuestReword questReword {
        get {
            return _questReword;
        }
    }

    public override void NotifyServerComplete() {
        // The macro carries runId, questId, a true flag and the bytes from GetData, so the
        // completion notice also carries every trigger's progress.
        Message.ActivityQuestMacro questMacro = new Message.ActivityQuestMacro(runId, questId, true, GetData(), 0, 0);
        Message.CgUpdateActivityQuest msg = new Message.CgUpdateActivityQuest(MapDataCollection.PlayerId, questMacro);
        NetMessageCenter.Instance.SendMessageImmediately(msg);
    }

    public override void NotifyServerClaimed() {
        // No second claim is sent while MsgTools is still waiting on a response.
        if (MsgTools.Instance.IsWait()) {
            return;
        }
        
        CgClaimActivityQuest claim = new CgClaimActivityQuest(MapDataCollection.PlayerId, runId);
        // Pending map changes are flushed and activity quest data synced before the claim is sent.
        MapChangesetCollection.Instance().Flush2();
        QuestManager.Instance.SyncActivityQuestData();
        // The reply goes through OnParseClaimResult, and its result goes to OnClaimResult, which
        // marks the quest claimed only on 0.
        MsgTools.Instance.SendMsgAndWaitResponse(claim, OnClaimResult, 655, OnParseClaimResult);
    }

    protected override int OnParseClaimResult(IInGameMessage msg) {
        if (msg == null) {
            return -1;
        }
        GcClaimActivityQuestResult result = msg as GcClaimActivityQuestResult;
        // Replies for another activity quest instance are rejected by comparing InstId with runId.
        if (result == null || result.InstId != runId) {
            return -1;
        }

        QuestManager.DebugLog("OnParseClaimResult quest " + runId + ", result.Succ " + result.Succ + ", result.ErrorCode " + result.ErrorCode);

        // Failure always maps to -1 here; the server's ErrorCode is only written to the log.
        if (result.Succ) {
            return 0;
        }
        return -1;
    }

    /// <summary>
    /// The class has no data of its own to persist; the base class reads and writes trigger state
    /// around these calls.
    /// </summary>
    protected override void ReadData(System.IO.MemoryStream stream) {
        ;
    }

    protected override void WriteData(System.IO.MemoryStream stream) {
        ;
    }

    /// <summary>
    /// Returns the stored int end time widened to long.
    /// </summary>
    public long GetEndTimeSec() {
        return _endTimeSec;
    }
}
