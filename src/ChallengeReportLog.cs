/*
 * Like the battle log entry, but it wraps a ChallengeReport and has no revenge flag.
 */
using AutoGenerate.Type;

class ChallengeReportLog
{
	public long attackerUid;
	public int attackerTitle;
	public short battleId;
	public string attackerName;
	public int attackerLevel;
	public ChallengeSectionType attackerChallengeSectionType;
	public long attackTime;
	public ChallengeReport report;
	public bool bRead;
	public bool bHasReplay;
	public EquipmentInfo equipmentInfo;
}
