/*
 * One log entry that pairs attacker details and attack time with a BattleReport, plus read, replay
 * and revenge flags.
 */
using AutoGenerate.Type;

internal class BattleReportLog
{
	public long attackerUid;
	public int attackerTitle;
	public short battleId;
	public string attackerName;
	public int attackerLevel;
	public ChallengeSectionType attackerChallengeSectionType;
	public long attackTime;
	public BattleReport report;
	public bool bRead;
	public bool bHasReplay;
	public bool bCanRevenge;
	public EquipmentInfo equipmentInfo;
}
