/// <summary>
/// Kind of a record, as each RecordBase reports it.
/// </summary>
public enum RecordType
{
    RecordAccount = 1,
    RecordAchievement,
    RecordAchievementData,
    RecordAchievementList,
    RecordBattleLogData,
    RecordDamagedBuilding,
    RecordIntValue,
    RecordNetwork,
    RecordSkillInfo,
    RecordStageLevelInfo,
    RecordStringValue,
    RecordTroopInfo,
    EventDataLocal,
}
