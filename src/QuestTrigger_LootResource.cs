/*
 * Collect-resource trigger for looted resources. It keeps the inherited ResourceType parsing,
 * localized text and persistence. OnUIMsg counts the amounts in LootMana, LootGold and GetSoul
 * messages instead of collection messages, and Goto opens the attack view instead of a producer
 * building.
 */
using UnityEngine;

public class QuestTrigger_LootResource : QuestTrigger_CollectResource {
	public QuestTrigger_LootResource(Quest owner,int id,AutoGenerate.Type.QuestTriggerType triggerType,
	                             string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("Loot Resource target " + (ResourceType) _resourceType + ", num " + CompleteNum + ", targetNum " + _targetNum);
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
			// Uses the same match-then-cap pattern as the parent; with a target of 200 and 150
			// counted, a 100 loot message stores 200.
			case MsgQuestDefine.LootMana:
				if(_resourceType == (int)ResourceType.Mana || _resourceType == -1)
				{
					CompleteNum += System.Convert.ToInt32(msg.msgBody);
				}
				if(CompleteNum >= _targetNum)
				{
					CompleteNum = _targetNum;
				}
				break;
			case MsgQuestDefine.LootGold:
				if(_resourceType == (int)ResourceType.Gold || _resourceType == -1)
				{
					CompleteNum += System.Convert.ToInt32(msg.msgBody);
				}
				if(CompleteNum >= _targetNum)
				{
					CompleteNum = _targetNum;
				}
				break;
			// Soul targets, and Any (-1), advance on GetSoul amounts, which the parent class has
			// no case for.
			case MsgQuestDefine.GetSoul:
				if(_resourceType == (int)ResourceType.Soul || _resourceType == -1)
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
	
	public override void Goto()
	{
		if(isTriggered)
			return;
		
		// Passes false only for Soul targets; every other resource type passes true.
		QuestGotoHelp.GotoAttackView(_resourceType != (int)ResourceType.Soul);
	}
}
