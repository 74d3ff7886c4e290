/*
 * Item-gain trigger that reacts only to GainItemInPvp messages and sends the player to the attack
 * view. It reuses the item filter parsed by the inherited ParseTarget and the matching done by the
 * inherited ParseMsg.
 */
using UnityEngine;
using AutoGenerate.Type;

public class QuestTrigger_AttackerGainItemInPvp :QuestTrigger_GainItem {
	public QuestTrigger_AttackerGainItemInPvp(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}

	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("item in pvpnum" + _targetNum);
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
			// ParseMsg applies the same category, name and level checks as the base GainItem case.
			case MsgQuestDefine.GainItemInPvp:{
				ParseMsg(msg);
					}break;
			}
		}
	}

	public override void Goto()
	{
		if(isTriggered)
			return;
		
		QuestGotoHelp.GotoAttackView();
	}
}
