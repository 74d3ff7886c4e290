/*
 * Defines a regular quest built from the common quest tables, the same way ActivityQuest builds
 * its rewards and triggers. It has no item reward, and it takes its title from the first trigger.
 * Completion is not sent directly but handed to QuestManager by runId. Claiming pauses the
 * player's production, flushes map changes, syncs common quest data and plays a loading animation
 * before sending the claim. OnParseClaimResult resumes production and returns 0 on success or the
 * server's error code on failure.
 */
using AutoGenerate.Data;
using Message;

public class CommonQuest : Quest {
    protected CommonQuestDefine _questDefine;
    protected QuestReword _questReword;

    public CommonQuest(long runId, long questId) : base(runId, questId) {
        
    }

    protected override int Version {
        get {
            return 1;
        }
    }

    public override void Init() {
        // A negative questId leaves _questDefine null, so IsValid returns false and nothing else
        // is built.
        if (questId < 0) {
            return;
        }
        // questId is a long, but this table is looked up with an int key, so it is cast.
        _questDefine = CharacterDefineData.Instance.Manager.CommonQuestDefineData.GetPropertyByKeyName((int)questId);
        if (_questDefine == null) {
            QuestManager.LogWarning("questId " + questId + " not found.");
            return;
        }

        _questReword = new QuestReword();
        _questReword.gold = _questDefine.BonusGold;
        _questReword.energy = _questDefine.BonusEnergy;
        _questReword.crystal = _questDefine.BonusCrystal;
        if (_questDefine.BonusSoldierTypes != null && _questDefine.BonusSoldierTypes.Length > 0) {
            _questReword.troops = new QuestReword.TroopData[_questDefine.BonusSoldierTypes.Length];
            for (int i = 0; i < _questReword.troops.Length; i++) {
                _questReword.troops[i] =  new QuestReword.TroopData();
                _questReword.troops[i].type = _questDefine.BonusSoldierTypes[i];
                _questReword.troops[i].num = _questDefine.BonusSoldierNums[i];
            }
        }

        // Each target key selects a common target definition whose trigger type, target and count
        // are passed to the trigger factory.
        if (_questDefine.Targets != null && _questDefine.Targets.Length > 0) {
            _questTriggers = new QuestTrigger[_questDefine.Targets.Length];
            for (int i = 0; i < _questTriggers.Length; i++) {
                CommonQuestTargetDefine triggerDefine = CharacterDefineData.Instance.Manager.CommonQuestTargetDefineData.GetPropertyByKeyName(_questDefine.Targets[i]);
                _questTriggers[i] = QuestTriggerFactory.CreateQuestTrigger(this, _questDefine.Targets[i], triggerDefine.QuestTriggerType, triggerDefine.Target, triggerDefine.TargetNum);
                _questTriggers[i].Init();
                _questTriggers[i].TitleId = "-1";
            }
        }
        // The title is the first trigger's Title, so this expects the definition to list at least
        // one target.
        _title = _questTriggers[0].Title;
        _description = LeLocalization.Dynamic.Get(_questDefine.DescriptionId);
        RegisterMsg();
    }

    public override bool IsValid() {
        return _questDefine != null;
    }

    public override int sortType {
        get {
            return _questDefine != null ? (int)_questDefine.QuestSortType : -1;
        }
    }

    public override QuestReword questReword {
        get {
            return _questReword;
        }
    }

    public override void NotifyServerComplete() {
        // Completion is recorded with QuestManager by runId rather than sent from this class.
        QuestManager.Instance.AddCompleteCommonQuest(runId);
    }

    public override void NotifyServerClaimed() {
        if (MsgTools.Instance.IsWait()) {
            return;
        }
        // Production is paused before the claim and resumed at the top of OnParseClaimResult,
        // before any of its early returns.
        Level.Instance.PlayerRole.ProducePause(true);
        // runId is narrowed to int for this message, and the reply is matched against it as
        // QuestId.
        CgClaimQuest claim = new CgClaimQuest(MapDataCollection.PlayerId, (int)runId);
        MapChangesetCollection.Instance().Flush2();
        QuestManager.Instance.SyncCommonQuestData();
        LoadManager.Instance.PlayLoadingAnim();
        // The server's answer is parsed by OnParseClaimResult, and OnClaimResult sets hasClaimed
        // only when it returns 0.
        MsgTools.Instance.SendMsgAndWaitResponse(claim, OnClaimResult, 605, OnParseClaimResult);
    }
    
    protected override int OnParseClaimResult(IInGameMessage msg) {
        Level.Instance.PlayerRole.ProducePause(false);
        if (msg == null) {
            return -1;
        }
        GcClaimQuestResult result = msg as GcClaimQuestResult;
        // A null message, a reply of another type, or one for a different quest all count as
        // failure (-1).
        if (result == null || result.QuestId != runId) {
            return -1;
        }

        QuestManager.DebugLog("OnParseClaimResult quest " + runId + ", result.Succ " + result.Succ + ", result.ErrorCode " + result.ErrorCode);
        if (result.Succ) {
            return 0;
        }
        // Unlike ActivityQuest, a failed claim returns the server's ErrorCode; OnClaimResult
        // treats any nonzero value the same way.
        return result.ErrorCode;
    }

    /// <summary>
    /// Nothing of this class's own is persisted; only the trigger state written by the base class
    /// is stored.
    /// </summary>
    protected override void ReadData(System.IO.MemoryStream stream) {
        ;
    }

    protected override void WriteData(System.IO.MemoryStream stream) {
        ;
    }
}
