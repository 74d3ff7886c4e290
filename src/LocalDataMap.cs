/*
 * Keeps device-side game state: achievement records, event data, the last attack and challenge
 * battle logs, and an account record that all instances share through a static field.
 * WriteToStream and ReadFromStream persist eventData, lastBattleLogData and recordAccount, in that
 * order; achievementList and achievementData are not part of that stream. The Fill methods flatten
 * battle reports into lastBattleLogData and the Get methods rebuild reports from it. Unlocking an
 * achievement changes achievementList and notifies the server, while a claim changes only the
 * local record.
 */
using System;
using System.IO;
using Message;
using UnityEngine;

[Serializable]
class LocalDataMap : IRecordData
{
    /// <summary>
    /// Counts unlocks whose server message was queued rather than sent at once; an immediate send
    /// resets it to 0, and unlocks during an event leave it unchanged.
    /// </summary>
    public int unlockedUnSyncAchievementCount;
    public Record.RecordAchievementList achievementList = new Record.RecordAchievementList();
    public Record.RecordAchievementData achievementData = new Record.RecordAchievementData();
    public Record.EventDataLocal eventData = new Record.EventDataLocal();
    public Record.RecordBattleLogData lastBattleLogData = new Record.RecordBattleLogData();
    /// <summary>
    /// Static, so every LocalDataMap writes and reads the same account record.
    /// </summary>
    public static readonly Record.RecordAccount recordAccount = new Record.RecordAccount();
    
    #region IRecordData
    public RecordDataType GetRecordDataType()
    {
        return RecordDataType.MapLocalData;
    }

    public short GetRecordVersion()
    {
        return 1;
    }

    public string GetDataSubfix()
    {
        return "";
    }
    #endregion
    /// <summary>
    /// 填充最后一次进攻日志数据
    /// </summary>
    public void FillRecordBattleLogData(short battleId, BattleReport report, long defenderId)
    {
        // Overwrites the attack fields of lastBattleLogData from report; the challenge fields stay
        // as they are, except BattleTime and OpDatas, which both kinds share.
        lastBattleLogData.PlayerId = MapDataCollection.PlayerId;
        lastBattleLogData.LastBattleDefenderId = defenderId;
        lastBattleLogData.BattleId = battleId;
        lastBattleLogData.BVictory = (byte)(report.bVictory?1:0);
        
        // Troop entries are split into three parallel lists of type, number and level, kept the
        // same length so GetLastBattleReport can rejoin them by index.
        lastBattleLogData.dropedTroopTypeList.Clear();
        lastBattleLogData.dropedTroopNumList.Clear();
        lastBattleLogData.dropedTroopLvList.Clear();
        for (int i = 0; i < report.dropedTroopInfo.Count; ++i)
        {
            Record.RecordIntValue a = new Record.RecordIntValue();
            a.Value = report.dropedTroopInfo[i].type;
            lastBattleLogData.dropedTroopTypeList.Add(a);

            a = new Record.RecordIntValue();
            a.Value = report.dropedTroopInfo[i].number;
            lastBattleLogData.dropedTroopNumList.Add(a);

            a = new Record.RecordIntValue();
            a.Value = report.dropedTroopInfo[i].lv;
            lastBattleLogData.dropedTroopLvList.Add(a);
        }
        // 0 marks no dropped hero. When report has none, hero level, life, exp and the skill list
        // keep their old values, which GetLastBattleReport ignores because it checks this type
        // first.
        lastBattleLogData.DropedHeroType = 0;
        if (report.dropedHeroInfo != null)
        {
            lastBattleLogData.DropedHeroType = (byte)report.dropedHeroInfo.type;
            lastBattleLogData.DropedHeroLv = report.dropedHeroInfo.lv;
            lastBattleLogData.DropedHeroLife = report.dropedHeroInfo.life;
            lastBattleLogData.DropedHeroExp = report.dropedHeroInfo.exp;
            lastBattleLogData.skillInfoList.Clear();
            for (int i = 0; i < report.dropedHeroInfo.skillInfos.Length; ++i)
            {
                Record.RecordSkillInfo item = new Record.RecordSkillInfo();
                item.SkillType = report.dropedHeroInfo.skillInfos[i].SkillTypeId;
                item.SkillCollDownTimer = report.dropedHeroInfo.skillInfos[i].SkillCollDownTimer;
                item.SkillCount = report.dropedHeroInfo.skillInfos[i].SkillCount;
                lastBattleLogData.skillInfoList.Add(item);
            }
        }
        lastBattleLogData.HeroGetExp = report.heroGetExp;
        lastBattleLogData.DamageExtent = report.damageExtent;
        lastBattleLogData.StarNum = report.starNum;
        lastBattleLogData.Gold = report.gold;
        lastBattleLogData.Energy = report.energy;
        lastBattleLogData.IsDropAllianceTroop = (byte)(report.isDropAllianceTroop ? 1 : 0);
        lastBattleLogData.BattleTime = report.lastTime;
        lastBattleLogData.OpDatas = report.opDatas;
        lastBattleLogData.damagedBuildingList.Clear();
        for (int i = 0; i < report.damagedBuildingList.Count; ++i)
        {
            Record.RecordDamagedBuilding item = new Record.RecordDamagedBuilding();
            item.BuildingUid = report.damagedBuildingList[i].Uid;
            item.CurHp = report.damagedBuildingList[i].CurHp;
            item.Damage = report.damagedBuildingList[i].Damage;
            item.MaxHp = report.damagedBuildingList[i].MaxHp;
            lastBattleLogData.damagedBuildingList.Add(item);
        }
    }

    /// <summary>
    /// Rebuilds a BattleReport from the attack fields. Troop type, number and level were stored as
    /// ints and are cast back to byte, so a stored 300 comes back as 44.
    /// </summary>
    public BattleReport GetLastBattleReport()
    {
        BattleReport lastBattleReport = new BattleReport();
        lastBattleReport.bVictory = lastBattleLogData.BVictory > 0;
        lastBattleReport.dropedTroopInfo = new System.Collections.Generic.List<DropedTroopInfo>();
        // The number and level lists are indexed by the type list's count, which relies on all
        // three having the same length.
        for (int i = 0; i < lastBattleLogData.dropedTroopTypeList.Count; ++i)
        {
            DropedTroopInfo dropedTroopInfo = new DropedTroopInfo((byte)lastBattleLogData.dropedTroopTypeList[i].Value, (byte)lastBattleLogData.dropedTroopNumList[i].Value, (byte)lastBattleLogData.dropedTroopLvList[i].Value);
            lastBattleReport.dropedTroopInfo.Add(dropedTroopInfo);
        }
        // Hero info is rebuilt only when a hero type above 0 was stored; otherwise dropedHeroInfo
        // keeps the new report's default.
        if (lastBattleLogData.DropedHeroType > 0)
        {
            lastBattleReport.dropedHeroInfo = new DropedHeroInfo();
            lastBattleReport.dropedHeroInfo.type = lastBattleLogData.DropedHeroType;
            lastBattleReport.dropedHeroInfo.lv = lastBattleLogData.DropedHeroLv;
            lastBattleReport.dropedHeroInfo.exp = lastBattleLogData.DropedHeroExp;
            lastBattleReport.dropedHeroInfo.life = lastBattleLogData.DropedHeroLife;
            lastBattleReport.dropedHeroInfo.skillInfos = new Message.HeroSkillInfoMacro[lastBattleLogData.skillInfoList.Count];
            for (int i = 0; i < lastBattleReport.dropedHeroInfo.skillInfos.Length; ++i)
            {
                lastBattleReport.dropedHeroInfo.skillInfos[i] = new Message.HeroSkillInfoMacro(lastBattleLogData.skillInfoList[i].SkillType, lastBattleLogData.skillInfoList[i].SkillCount, lastBattleLogData.skillInfoList[i].SkillCollDownTimer);
            }
        }
        lastBattleReport.heroGetExp = lastBattleLogData.HeroGetExp;
        lastBattleReport.damageExtent = lastBattleLogData.DamageExtent;
        lastBattleReport.starNum = lastBattleLogData.StarNum;
        lastBattleReport.gold = lastBattleLogData.Gold;
        lastBattleReport.energy = lastBattleLogData.Energy;
        lastBattleReport.isDropAllianceTroop = lastBattleLogData.IsDropAllianceTroop > 0;
        lastBattleReport.lastTime = lastBattleLogData.BattleTime;
        lastBattleReport.opDatas = lastBattleLogData.OpDatas;
        lastBattleReport.damagedBuildingList = new System.Collections.Generic.List<DamagedBuildingMacro>();
        for (int i = 0; i < lastBattleLogData.damagedBuildingList.Count; ++i)
        {
            DamagedBuildingMacro item = new DamagedBuildingMacro(lastBattleLogData.damagedBuildingList[i].BuildingUid, lastBattleLogData.damagedBuildingList[i].CurHp, lastBattleLogData.damagedBuildingList[i].Damage, lastBattleLogData.damagedBuildingList[i].MaxHp);
            lastBattleReport.damagedBuildingList.Add(item);
        }
        return lastBattleReport;
    }

    /// <summary>
    /// Flattens a ChallengeReport the same way as FillRecordBattleLogData, into the
    /// Challenge-prefixed fields, and also stores the fame won and lost. No hero life or exp is
    /// kept, and BattleTime and OpDatas overwrite the values an attack log set.
    /// </summary>
    public void FillRecordChallengeBattleLogData(short battleId, ChallengeReport report, long defenderId)
    {
        lastBattleLogData.PlayerId = MapDataCollection.PlayerId;
        lastBattleLogData.ChallengeLastBattleDefenderId = defenderId;
        lastBattleLogData.ChallengeBattleId = battleId;
        lastBattleLogData.ChallengeBVictory = (byte)(report.bVictory ? 1 : 0);
        lastBattleLogData.Fame_atk_win = report.Fame_atk_win;
        lastBattleLogData.Fame_atk_lose = report.Fame_atk_lose;

        lastBattleLogData.challengeDropedTroopTypeList.Clear();
        lastBattleLogData.challengeDropedTroopNumList.Clear();
        lastBattleLogData.challengeDropedTroopLvList.Clear();
        for (int i = 0; i < report.dropedTroopInfo.Count; ++i)
        {
            Record.RecordIntValue a = new Record.RecordIntValue();
            a.Value = report.dropedTroopInfo[i].type;
            lastBattleLogData.challengeDropedTroopTypeList.Add(a);

            a = new Record.RecordIntValue();
            a.Value = report.dropedTroopInfo[i].number;
            lastBattleLogData.challengeDropedTroopNumList.Add(a);

            a = new Record.RecordIntValue();
            a.Value = report.dropedTroopInfo[i].lv;
            lastBattleLogData.challengeDropedTroopLvList.Add(a);
        }
        // As for attacks, 0 marks no hero, and without one the old challenge hero level and skills
        // stay.
        lastBattleLogData.ChallengeDropedHeroType = 0;
        if (report.dropedHeroInfo != null)
        {
            lastBattleLogData.ChallengeDropedHeroType = (byte)report.dropedHeroInfo.type;
            lastBattleLogData.ChallengeDropedHeroLv = report.dropedHeroInfo.lv;
            lastBattleLogData.challengeSkillInfoList.Clear();
            for (int i = 0; i < report.dropedHeroInfo.skillInfos.Length; ++i)
            {
                Record.RecordSkillInfo item = new Record.RecordSkillInfo();
                item.SkillType = report.dropedHeroInfo.skillInfos[i].SkillTypeId;
                item.SkillCollDownTimer = report.dropedHeroInfo.skillInfos[i].SkillCollDownTimer;
                item.SkillCount = report.dropedHeroInfo.skillInfos[i].SkillCount;
                lastBattleLogData.challengeSkillInfoList.Add(item);
            }
        }
        lastBattleLogData.ChallengeDamageExtent = report.damageExtent;
        lastBattleLogData.ChallengeIsDropAllianceTroop = (byte)(report.isDropAllianceTroop ? 1 : 0);
        lastBattleLogData.BattleTime = report.lastTime;
        lastBattleLogData.OpDatas = report.opDatas;
    }

    /// <summary>
    /// Rebuilds a ChallengeReport from the challenge fields; BattleTime and OpDatas come from
    /// whichever Fill method ran last.
    /// </summary>
    public ChallengeReport GetLastChallengeBattleReport()
    {
        ChallengeReport lastBattleReport = new ChallengeReport();
        lastBattleReport.bVictory = lastBattleLogData.ChallengeBVictory > 0;
        lastBattleReport.Fame_atk_win = lastBattleLogData.Fame_atk_win;
        lastBattleReport.Fame_atk_lose = lastBattleLogData.Fame_atk_lose;
        lastBattleReport.dropedTroopInfo = new System.Collections.Generic.List<DropedTroopInfo>();
        for (int i = 0; i < lastBattleLogData.challengeDropedTroopTypeList.Count; ++i)
        {
            DropedTroopInfo dropedTroopInfo = new DropedTroopInfo((byte)lastBattleLogData.challengeDropedTroopTypeList[i].Value, (byte)lastBattleLogData.challengeDropedTroopNumList[i].Value, (byte)lastBattleLogData.challengeDropedTroopLvList[i].Value);
            lastBattleReport.dropedTroopInfo.Add(dropedTroopInfo);
        }
        if (lastBattleLogData.ChallengeDropedHeroType > 0)
        {
            lastBattleReport.dropedHeroInfo = new DropedHeroInfo();
            lastBattleReport.dropedHeroInfo.type = lastBattleLogData.ChallengeDropedHeroType;
            lastBattleReport.dropedHeroInfo.lv = lastBattleLogData.ChallengeDropedHeroLv;
            lastBattleReport.dropedHeroInfo.skillInfos = new Message.HeroSkillInfoMacro[lastBattleLogData.challengeSkillInfoList.Count];
            for (int i = 0; i < lastBattleReport.dropedHeroInfo.skillInfos.Length; ++i)
            {
                lastBattleReport.dropedHeroInfo.skillInfos[i] = new Message.HeroSkillInfoMacro(lastBattleLogData.challengeSkillInfoList[i].SkillType, lastBattleLogData.challengeSkillInfoList[i].SkillCount, lastBattleLogData.challengeSkillInfoList[i].SkillCollDownTimer);
            }
        }
        lastBattleReport.damageExtent = lastBattleLogData.ChallengeDamageExtent;
        lastBattleReport.isDropAllianceTroop = lastBattleLogData.ChallengeIsDropAllianceTroop > 0;
        lastBattleReport.lastTime = lastBattleLogData.BattleTime;
        lastBattleReport.opDatas = lastBattleLogData.OpDatas;
        return lastBattleReport;
    }

    /// <summary>
    /// Finds the achievement by id with a linear search, adds a local record when none exists, and
    /// acts only while it is still locked. It then marks the achievement unlocked and unclaimed,
    /// stores completeNum and creates a change message with ChangeType 1. It returns true only in
    /// that newly unlocked case; a repeat call for the same id returns false and sends nothing.
    /// </summary>
    public bool UnlockAchievement(short id, int completeNum, bool syncServerImmediately)
    {
        bool unlocked = false;
        // 尝试找一下对应的服务器记录
        Record.RecordAchievement recordAchievement = null;
        for (int i = 0; i < achievementList.dataList.Count; ++i)
        {
            Record.RecordAchievement testAchievement = achievementList.dataList[i];
            if (testAchievement.Id == id)
            {
                recordAchievement = testAchievement;
                break;
            }
        }
        // 没有找到服务器记录，在本地创建一条
        if (recordAchievement == null)
        {
            recordAchievement = new Record.RecordAchievement();
            recordAchievement.Id = id;
            achievementList.dataList.Add(recordAchievement);
        }
        // 记录状态是未解锁的时候解锁成就
        if (recordAchievement.Unlocked == 0)
        {
            recordAchievement.Unlocked = 1;
            recordAchievement.Claimed = 0;
            recordAchievement.CompleteNum = completeNum;
            // 创建通知服务器更新的消息
            CgAchievementChange changeMessage = (CgAchievementChange)Message.MessageFactory.NewMessage(Message.MessageType.CG_ACHIEVEMENT_CHANGE);
            changeMessage.PlayerId = MapDataCollection.PlayerId;
            changeMessage.Uid = id;
            changeMessage.ChangeType = 1;
            // 如果现在正在活动关卡中，将修改消息缓存起来
            if (EventManage.Instance.GetEventRun)
            {
                // During an event level the message is only queued: the level is not saved to the
                // server and the unsynced counter stays the same.
                NetMessageCenter.Instance.AddMessage(changeMessage);
            }
            else
            {
                // Outside events the level is saved to the server first, and then the message is
                // either sent now or queued.
                Level.Instance.LevelSave2Server();
                // 如果要求立即同步，发送消息
                if (syncServerImmediately)
                {
                    unlockedUnSyncAchievementCount = 0;
                    NetMessageCenter.Instance.SendMessageImmediately(changeMessage);
                }
                else
                {
                    unlockedUnSyncAchievementCount++;
                    // 缓存消息
                    NetMessageCenter.Instance.AddMessage(changeMessage);
                }
            }
            unlocked = true;
        }
        return unlocked;
    }

    /// <summary>
    /// Claims an unlocked, unclaimed achievement by setting Claimed to 1. It returns false when the
    /// id has no record, is still locked or was already claimed, and it sends no server message.
    /// </summary>
    public bool ClimeAchievement(short id)
    {
        // 尝试找一下对应的记录
        Record.RecordAchievement recordAchievement = null;
        for (int i = 0; i < achievementList.dataList.Count; ++i)
        {
            Record.RecordAchievement testAchievement = achievementList.dataList[i];
            if (testAchievement.Id == id)
            {
                recordAchievement = testAchievement;
                break;
            }
        }
        // 没有找到服务器记录，失败
        if (recordAchievement == null)
        {
            return false;
        }
        // 记录状态没有解锁或者已经领取过，失败
        if (recordAchievement.Unlocked == 0 || recordAchievement.Claimed == 1)
        {
            return false;
        }
        // 已解锁且未领取，领取
        recordAchievement.Unlocked = 1;
        recordAchievement.Claimed = 1;
        return true;
    }
    //将数据转换为record

    private void Save()
    {
        // Copies the barrier flag from StageLevelSaveData into eventData as 1 or 0 so the current
        // value is written.
        eventData.CreatedBarrier = StageLevelSaveData.Instance.GetCreatedBarrier ? (byte)1 : (byte)0;
    }

    private void Load()
    {
        // Pushes the loaded flag back; only the value 1 counts as true.
        StageLevelSaveData.Instance.SetCreatedBarrier = eventData.CreatedBarrier == 1;
    }

    public void WriteToStream(MemoryStream stream)
    {
        // Save has to run before the writes so eventData holds the current barrier flag; the three
        // records go out in the order ReadFromStream reads them.
        Save();//编辑器数据转换成record
        eventData.Write(stream);//序列化
        lastBattleLogData.Write(stream);
        recordAccount.Write(stream);
        DebugLog.Log("save:" + recordAccount);
    }

    public void ReadFromStream(MemoryStream stream)
    {
        eventData.Read(stream);
        lastBattleLogData.Read(stream);
        recordAccount.Read(stream);
        DebugLog.Log("load:" + recordAccount);
        // Runs after the reads so StageLevelSaveData receives the flag just read.
        Load();
    }
}
