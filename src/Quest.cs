/*
 * Holds the reward container and the abstract base shared by all quests. A quest owns an array of
 * triggers. Run checks them while the mission is incomplete and raises GUI messages for each newly
 * met target and for completion, and ClaimQuest hands off to the subclass, whose reply path ends
 * in OnClaimResult. CanClaim checks the reward against the player's resource, barracks and bag
 * capacity and records every shortfall as a bit flag. GetData and ResetByData write and read the
 * version, subclass data and trigger states in the same order, while dirty flags on the quest and
 * its triggers track unsaved changes.
 */
using System.Collections.Generic;
using System.IO;
using Message;
using UnityEngine;

/// <summary>
/// The subclasses here fill troops and itemDatas only when the definition has such rewards, so
/// either can be null.
/// </summary>
public class QuestReword {
    public int gold;
    public int energy;
    public int crystal;
    public struct TroopData {
        public int type;
        public int num;
    }
    public TroopData[] troops;
    public List<Message.ItemMacro> itemDatas;
}

public abstract class Quest {
    /// <summary>
    /// runId identifies this instance in server messages and replies; questId keys the definition
    /// tables.
    /// </summary>
    public readonly long runId;
    public readonly long questId;
    protected QuestTrigger[] _questTriggers;
    protected bool _dataChanged;
    protected string _title;
    protected string _description;
    /// <summary>
    /// 使用按位的Flag.
    /// </summary>
    [System.Flags]
    public enum ClaimErrorReason {
        /// <summary>
        /// Each reason is a distinct bit, so several can combine. For example, a full gold store
        /// plus a full bag gives 1 | 8 = 9.
        /// </summary>
        ERROR_GOLD_FULL = (1 << 0),
        ERROR_MANA_FULL = (1 << 1),
        ERROR_SOLDIER_FULL = (1 << 2),
        ERROR_ITEMBAG_FULL = (1 << 3),
    }
    /// <summary>
    /// Rebuilt from zero by every CanClaim call and queried through IsCanNotClaimReason.
    /// </summary>
    private ClaimErrorReason _claimErrorReasonMask;

    protected abstract int Version { get; }
    public abstract void Init();
    public abstract bool IsValid();
    public abstract int sortType { get; }
    public abstract QuestReword questReword { get; }
    public abstract void NotifyServerComplete();
    public abstract void NotifyServerClaimed();
    protected abstract void ReadData(MemoryStream stream);
    protected abstract void WriteData(MemoryStream stream);
    protected abstract int OnParseClaimResult(IInGameMessage msg);

    public Quest(long runId, long questId) {
        this.runId = runId;
        this.questId = questId;
        DebugLog.Log("Create new Quest runId " + runId + ", questId " + questId);
    }

    public bool missionComplete {
        get;
        set;
    }

    public bool hasClaimed {
        get;
        set;
    }

    public string questTitle {
        get {
            return _title;
        }
    }

    public string questDescription {
        get {
            return _description;
        }
    }

    /// <summary>
    /// 通过利用mask，拼接出错综合情况.
    /// </summary>
    /// <param name="flag">Flag.</param>
    private void SetClaimResultFlag(ClaimErrorReason flag) {
        _claimErrorReasonMask |= flag;
    }

    /// <summary>
    /// 通过利用mask，判断是否符合当前情况.
    /// </summary>
    /// <returns><c>true</c>, if can not claim reason was ised, <c>false</c> otherwise.</returns>
    /// <param name="flag">Flag.</param>
    public bool IsCanNotClaimReason(ClaimErrorReason flag) {
        // For example, with a mask of 9 and a query for ERROR_MANA_FULL (2), 9 & 2 = 0, so the
        // result is false.
        return (_claimErrorReasonMask & flag) > 0;
    }

    /// <summary>
    /// 以bit位的方式来记录出错的原因.  
    /// </summary>
    /// <returns><c>true</c>, if claim was caned, <c>false</c> otherwise.</returns>
    public virtual bool CanClaim() {
        // The mask is cleared first so reasons from an earlier call don't linger. An incomplete
        // quest or a missing reward returns false with an empty mask.
        _claimErrorReasonMask = 0;
        if (!missionComplete || questReword == null) {
            return false;
        }

        // 背包空间.
        if (questReword.gold > 0 && Level.Instance.PlayerRole.ResourceManager.CanAddGold() < questReword.gold) {
            SetClaimResultFlag(ClaimErrorReason.ERROR_GOLD_FULL);
        }

        if (questReword.energy > 0 && Level.Instance.PlayerRole.ResourceManager.CanAddMana() < questReword.energy) {
            SetClaimResultFlag(ClaimErrorReason.ERROR_MANA_FULL);
        }

        // 兵营空间.
        if (questReword.troops != null && questReword.troops.Length > 0) {
            int needHouseSpace = 0;
            // Needed space is each troop count times its housing space. For example, 3 troops with
            // HousingSpace 5 need 15. Types of 0 or below are skipped.
            for (int i = 0; i < questReword.troops.Length; i++) {
                if (questReword.troops[i].type > 0) {
                    int houseSpace = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.
                        GetPropertyByKeyName((AutoGenerate.Type.TroopName)(questReword.troops[i].type)).HousingSpace;
                    for (int j = 0; j < questReword.troops[i].num; j++) {
                        needHouseSpace += houseSpace;
                    }
                }
            }
            if (Level.Instance.PlayerRole.CampManager.GetLeftHouseSpace() < needHouseSpace) {
                SetClaimResultFlag(ClaimErrorReason.ERROR_SOLDIER_FULL);
            }
        }

        // 道具背包空间.
        if (questReword != null && null != questReword.itemDatas && questReword.itemDatas.Count > 0) {
            if (false == Level.Instance.PlayerRole.ItemBagManager.IsBagCouldPutInItemList(questReword.itemDatas)) {
                SetClaimResultFlag(ClaimErrorReason.ERROR_ITEMBAG_FULL);
            }
        }
        
        // Every check runs even after one fails, so the mask lists all reasons at once and the
        // result is true only when none were set.
        return _claimErrorReasonMask == 0;
    }


    /// <summary>
    /// Expects _questTriggers to be set, which Init does when the definition has targets.
    /// </summary>
    public void RegisterMsg() {
        foreach (QuestTrigger quest in _questTriggers) {
            quest.RegisterMsg();
        }
    }

    public void ResetByData(byte[] data) {
        // Empty or null data returns before ResetDataChanged, so dirty flags are left as they
        // were.
        if (data == null || data.Length == 0) {
            return;
        }
        using (MemoryStream stream = new MemoryStream(data)) {
            // A non-positive length skips the body, but EndReadQuest is still called to close the
            // read.
            int questStreamLen = QuestManager.BeginReadQuest(stream);
            if (questStreamLen > 0) {
                int version = RecordHelper.ReadInt(stream);

                // On a version mismatch, the stored data is ignored and the triggers keep the
                // state Init gave them.
                if (version == Version) {
                    // The reading order must mirror GetData: version, subclass data, then each
                    // trigger in array order.
                    ReadData(stream);
                    foreach (QuestTrigger trigger in _questTriggers) {
                        trigger.ReadTrigger(stream);
                    }
                } else {
                    Debug.LogWarning("quest data update version.");
                }
            }
            QuestManager.EndReadQuest(stream);
        }

        // Freshly loaded state counts as saved.
        ResetDataChanged();
    }

    /// <summary>
    /// Reports a change if either the quest's own flag or any trigger's flag is set.
    /// </summary>
    public bool IsDataChanged() {
        bool changed = _dataChanged;
        if (!changed && _questTriggers != null) {
            foreach (QuestTrigger trigger in _questTriggers) {
                if (trigger.dataChanged) {
                    changed = true;
                    break;
                }
            }
            
        }
        return changed;
    }

    public void ResetDataChanged() {
        _dataChanged = false;
        foreach (QuestTrigger trigger in _questTriggers) {
            trigger.dataChanged = false;
        }
    }

    public byte[] GetData() {
        byte[] ret;
        using (MemoryStream stream = new MemoryStream()) {
            // The layout is the begin marker, Version, subclass data, each trigger in array order
            // and the end marker, which is what ResetByData expects.
            QuestManager.BeginWriteQuest(stream);
            RecordHelper.WriteInt(stream, Version);
            WriteData(stream);
            foreach (QuestTrigger trigger in _questTriggers) {
                trigger.WriteTrigger(stream);
            }
            QuestManager.EndWriteQuest(stream);
            ret = stream.ToArray();
        }
        return ret;
    }
    
    public void Run() {
        // Nothing is checked until the player role exists.
        if (Level.Instance.PlayerRole == null) {
            return;
        }

        if (_questTriggers != null && !missionComplete) {
            bool isAllComplete = true;
            foreach (QuestTrigger quest in _questTriggers) {
                // The state before Check is kept so that a trigger turning true on this pass sends
                // TargetComplete just once.
                bool t = quest.isTriggered;
                quest.Check();
                if (!quest.isTriggered) {
                    isAllComplete = false;
                } else if (!t) {
                    MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.TargetComplete, this));
                }
            }

            // Because the block is guarded by !missionComplete, NotifyServerComplete and the
            // MissionComplete message fire once per quest.
            if (isAllComplete) {
                missionComplete = true;
                NotifyServerComplete();
                MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.MissionComplete, this));
            }
        }
    }

    public void ClaimQuest() {
        // Claims are ignored until the mission is complete, and again once the claim has
        // succeeded.
        if (!missionComplete || hasClaimed) {
            return;
        }
        QuestManager.DebugLog("ClaimQuest " + runId);
        NotifyServerClaimed();
    }

    protected void OnClaimResult(int r) {
        // Only a result of 0 sets hasClaimed, so after a failure ClaimQuest can send the claim
        // again.
        if (r == 0) {
            QuestManager.DebugLog("OnClaimResult succ.");
            hasClaimed = true;
            MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.Claimed, this));
        }
    }

    public QuestTrigger[] GetQuestTriggers() {
        return _questTriggers;
    }

    /// <summary>
    /// Returns the first trigger with a matching id, or null if none matches.
    /// </summary>
    public QuestTrigger GetQuestTrigger(int id) {
        foreach (QuestTrigger trigger in _questTriggers) {
            if (trigger.id == id) {
                return trigger;
            }
        }
        return null;
    }

    public void GotoTrigger(int id) {
        foreach (QuestTrigger trigger in _questTriggers) {
            if (trigger.id == id) {
                trigger.Goto();
                break;
            }
        }
    }

    /// <summary>
    /// With several triggers, progress counts the triggers that are met; with one trigger, it is
    /// that trigger's CompleteNum. For example, 2 of 3 triggers met gives 2, and a single trigger
    /// with 4 of 10 done gives 4.
    /// </summary>
    public int QuestCompleteStep {
        get {
            if (missionComplete) {
                return QuestTotalStep;
            }
            if (_questTriggers.Length > 1 ) {
                int step = 0;
                foreach (QuestTrigger trigger in _questTriggers) {
                    if (trigger.isTriggered) {
                        step += 1;
                    }
                }
                return step;
            } else  {
                int step = 0;
                foreach (QuestTrigger trigger in _questTriggers) {
                    step += trigger.CompleteNum;
                }
                return step;
            }
        }
    }

    /// <summary>
    /// Mirrors QuestCompleteStep: the trigger count when there are several, or the single trigger's
    /// TargetNum (for example, 10).
    /// </summary>
    public int QuestTotalStep {
        get {
            int num = 0;
            if (_questTriggers.Length > 1) {
                return _questTriggers.Length;
            } else {
                foreach (QuestTrigger trigger in _questTriggers) {
                    num += trigger.TargetNum;
                }
            }
            return num;
        }
    }
}
