/*
 * Quest trigger whose Check, Goto and ParseTarget are empty, so none of its overrides change
 * CompleteNum except ReadData restoring a saved value. Its description is the localized key for
 * the trigger type plus str, with no placeholders replaced.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;

public class QuestTrigger_HeroDungeonTimes : QuestTrigger {
	
	public QuestTrigger_HeroDungeonTimes(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{

	}

	public override void Goto ()
	{

	}

	protected override int Version {
		get {
			return 1;
		}
	}
	
	protected override void ParseTarget ()
	{
	}
	
	public override string AnalyzeQuestString(string str)
	{
		return LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
	}
	
	protected override void ReadData(MemoryStream stream)
	{
		CompleteNum = RecordHelper.ReadInt(stream);
	}
	
	protected override void WriteData(MemoryStream stream)
	{
		RecordHelper.WriteInt(stream,CompleteNum);
	}
}
