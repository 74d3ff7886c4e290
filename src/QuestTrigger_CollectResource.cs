/*
 * Accumulates collected resources toward a target. OnUIMsg adds the amount carried by CollectMana
 * and CollectGold messages when the resource matches and caps CompleteNum at the target, and Check
 * latches isTriggered once the cap is reached. ParseTarget maps the target name to the nested
 * ResourceType, whose Any value of -1 accepts both messages. Goto sends the player to the
 * lowest-level matching producer building, and CompleteNum is persisted as one int.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;

/// <summary>
/// type = collect target num
/// </summary>
public class QuestTrigger_CollectResource : QuestTrigger {
	
	/// <summary>
	/// These numeric values are what _resourceType holds and what the message handlers here and in
	/// the loot subclass compare against.
	/// </summary>
	protected enum ResourceType{
		Any = -1,
		Mana = 1,
		Gold = 2,
		Energy = 3,
		Soul = 4
	}
	protected int _resourceType;
	
	public QuestTrigger_CollectResource(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("Collect Resource target " + (ResourceType) _resourceType + ", num " + CompleteNum + ", targetNum " + _targetNum);
		}
	}
	
	protected override void OnUIMsg (MsgBase note)
	{
		if(this == null || isTriggered)
			return;
		
		MsgQuest msg = note as MsgQuest;
		if(msg != null)
		{
			switch(msg.msgType)
			{
			case MsgQuestDefine.CollectMana:
				if(_resourceType == (int)ResourceType.Mana || _resourceType == -1)
				{
					// The body is the amount collected; with a target of 500 and 300 already
					// counted, a 400 message stores 500 after the clamp below.
					CompleteNum += System.Convert.ToInt32(msg.msgBody);
				}
				if(CompleteNum >= _targetNum)
				{
					CompleteNum = _targetNum;
				}
				break;
			// Energy and Soul have no case here, so only mana and gold messages move this trigger;
			// the loot subclass adds a Soul case.
			case MsgQuestDefine.CollectGold:
				if(_resourceType == (int)ResourceType.Gold || _resourceType == -1)
				{
					CompleteNum += System.Convert.ToInt32(msg.msgBody);
				}
				if(CompleteNum >= _targetNum)
				{
					CompleteNum = _targetNum;
				}
				break;
			}
		}
	}

	public override void Goto ()
	{
		if(isTriggered)
			return;

		System.Collections.Generic.List<BuildingBase> buildings = Level.Instance.PlayerRole.BuildingList;
		int minLevel = 0;
		BuildingBase buildingBase = null;
		// Keeps the lowest-level gold mine or mana source that fits the target, and the first one
		// found on ties; if none exists, Goto does nothing.
		foreach(BuildingBase bb in buildings)
		{
			if((bb.BuildingType == (int) BuildingType.GoldMine && (_resourceType == (int)ResourceType.Gold || _resourceType == (int)ResourceType.Any))
			   || (bb.BuildingType == (int) BuildingType.ManaSource && (_resourceType == (int)ResourceType.Mana || _resourceType == (int)ResourceType.Any)))
			{
				if(buildingBase == null || bb.BuildingLevel < minLevel)
				{
					buildingBase = bb;
					minLevel = buildingBase.BuildingLevel;
				}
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
		_resourceType = (int) System.Enum.Parse(typeof(ResourceType),_target);
	}
	
	public override string AnalyzeQuestString(string str)
	{
		string questStr;
		if(_resourceType == -1)
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "2");
		}
		else
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
		}
		
		questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
		if(_resourceType != -1)
		{
			// The resource name key is "RESOURCE_" plus the upper-cased enum name, for example
			// RESOURCE_GOLD.
			questStr = questStr.Replace("$Target",Localization.instance.Get("RESOURCE_" + ((ResourceType)_resourceType).ToString().ToUpper()));
		}
		return questStr;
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
