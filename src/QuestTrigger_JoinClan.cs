/*
 * Completes once the player belongs to a clan. Check sets CompleteNum to 1 when the clan manager
 * reports a clan, then latches isTriggered if that meets the target. Progress is read from the
 * clan manager on each call, so ReadData and WriteData are empty. Goto opens the first alliance
 * center building found, if there is one.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;

public class QuestTrigger_JoinClan : QuestTrigger {
	
	public QuestTrigger_JoinClan(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(Level.Instance.PlayerRole.ClanManager.HasClan())
			CompleteNum = 1;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("Clan num" + CompleteNum + ", targetNum " + _targetNum);
		}
	}

	public override void Goto()
	{
		if(isTriggered)
			return;
		
		System.Collections.Generic.List<BuildingBase> buildings = Level.Instance.PlayerRole.BuildingList;
		BuildingBase buildingBase = null;
		foreach(BuildingBase bb in buildings)
		{
			// The loop stops at the first alliance center; with none, the later null check leaves
			// Goto doing nothing.
			if(bb.BuildingType == (int) BuildingType.AllianceCenter)
			{
				buildingBase = bb;
				break;
			}
		}
		if(buildingBase != null)
		{
			QuestGotoHelp.GotoUpdateBuilding(buildingBase);
		}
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
	}
	
	protected override void WriteData(MemoryStream stream)
	{
	}
}
