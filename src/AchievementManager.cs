using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;
using Record;

/// <summary>
/// 成就: keeps each achievement's progress in the local map record, unlocks it when a trigger's
/// value meets its AchievementDefine, and tells the server (152 at once for an unlock, 151 with
/// all counters and progress on Save2Server).
/// </summary>
public class AchievementManager
{
    private static AchievementManager _instance;

    public static AchievementManager Instance
    {
        get { return _instance ?? (_instance = new AchievementManager()); }
    }

    //自上次同步后变化的完成数: 成就id -> 完成数
    private readonly Dictionary<int, int> _completeNumMap = new Dictionary<int, int>();

    private AchievementManager() { }

    private static LocalDataMap LocalMap
    {
        get { return (LocalDataMap)RMS.Instance.GetRecord(RecordDataType.MapLocalData); }
    }

    /// <summary>
    /// 已解锁但未领取的成就数
    /// </summary>
    public int NoClaimedAchievement
    {
        get
        {
            int count = 0;
            foreach (RecordAchievement record in LocalMap.achievementList.dataList)
            {
                if (record.Unlocked == 1 && record.Claimed == 0)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public void LoadFromServer(AchievementMacro[] records, AchievementDataMacro data)
    {
        LocalDataMap map = LocalMap;
        map.achievementList.dataList.Clear();
        if (records != null)
        {
            foreach (AchievementMacro macro in records)
            {
                RecordAchievement record = new RecordAchievement();
                record.Id = (short)macro.Uid;
                record.Unlocked = (byte)(macro.Unlocked ? 1 : 0);
                record.Claimed = (byte)(macro.Claimed ? 1 : 0);
                record.CompleteNum = macro.CompleteNum;
                record.SetFieldNotChanged();
                map.achievementList.dataList.Add(record);
            }
        }
        map.achievementList.SetFieldNotChanged();

        if (data != null)
        {
            map.achievementData.MpBattleWin = data.MpBattleWin;
            map.achievementData.CleanObstacles = data.CleanObstacles;
            map.achievementData.LootTotalGold = data.LootTotalGold;
            map.achievementData.LootTotalEnergy = data.LootTotalEnergy;
            map.achievementData.BringDownBase = data.BringDownBase;
            map.achievementData.MpDefendSucess = data.MpDefendSucess;
            map.achievementData.DonateCount = data.DonateCount;
            map.achievementData.WinFame = data.WinFame;
            map.achievementData.SetFieldNotChanged();
        }
        _completeNumMap.Clear();
    }

    /// <summary>
    /// value is the trigger's running total. Every not yet unlocked achievement of this trigger
    /// whose requirement matches ("Any" matches all) takes it as its progress and unlocks when
    /// it meets the define's comparison. Without notify (in battle) the unlock is announced by
    /// the next ResetTriggerAchievement.
    /// </summary>
    public void TriggerAchievement(TriggerType type, int value, string requirement, bool notify = true)
    {
        LocalDataMap map = LocalMap;
        foreach (AchievementDefine define in CharacterDefineData.Instance.Manager.AchievementDefineData.AchievementDefineList)
        {
            if (define.TriggerType != type)
            {
                continue;
            }
            if (define.RequirementType != requirement && define.RequirementType != "Any" && requirement != "Any")
            {
                continue;
            }

            RecordAchievement record = GetRecord(map, (int)define.Id);
            if (record.Unlocked == 1)
            {
                continue;
            }
            if (record.CompleteNum != value)
            {
                record.CompleteNum = value;
                _completeNumMap[(int)define.Id] = value;
            }
            if (IsReached(define, value))
            {
                record.Unlocked = 1;
                NetMessageCenter.Instance.AddMessage(new CgAchievementChange(MapDataCollection.PlayerId, (int)define.Id, 0));
                if (notify)
                {
                    MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUnlockAchievement, define));
                }
                else
                {
                    map.unlockedUnSyncAchievementCount++;
                }
            }
        }
    }

    /// <summary>
    /// Announces the achievements unlocked while no notice could be shown.
    /// </summary>
    public void ResetTriggerAchievement()
    {
        LocalDataMap map = LocalMap;
        if (map.unlockedUnSyncAchievementCount > 0)
        {
            map.unlockedUnSyncAchievementCount = 0;
            MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onUnlockAchievement));
        }
    }

    /// <summary>
    /// Queues the counters and the changed progress; the caller flushes.
    /// </summary>
    public void Save2Server()
    {
        RecordAchievementData data = LocalMap.achievementData;
        AchievementDataMacro macro = new AchievementDataMacro(data.MpBattleWin, data.CleanObstacles, data.LootTotalGold,
            data.LootTotalEnergy, data.BringDownBase, data.MpDefendSucess, data.DonateCount, data.WinFame);
        NetMessageCenter.Instance.AddMessage(new CgAchievementData(MapDataCollection.PlayerId, macro, new Dictionary<int, int>(_completeNumMap)));
        _completeNumMap.Clear();
    }

    private static RecordAchievement GetRecord(LocalDataMap map, int id)
    {
        RecordAchievement record = map.achievementList.dataList.Find(item => item.Id == id);
        if (record == null)
        {
            record = new RecordAchievement();
            record.Id = (short)id;
            map.achievementList.dataList.Add(record);
            map.achievementList.SetDataListChanged();
        }
        return record;
    }

    /// <summary>
    /// Greater and Less include the value itself: "win 10 battles" is reached at 10.
    /// </summary>
    private static bool IsReached(AchievementDefine define, int value)
    {
        switch (define.CompareType)
        {
            case CompareType.Equal:
                return value == define.CompareValue;
            case CompareType.Greater:
                return value >= define.CompareValue;
            case CompareType.Less:
                return value <= define.CompareValue;
        }
        return false;
    }
}
