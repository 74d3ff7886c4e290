/*
 * Accumulates fame gained toward a target. OnUIMsg adds the amount from each GetFame message to
 * CompleteNum and caps it at the target, and Check latches isTriggered once the target is reached.
 * The target text is not parsed, and CompleteNum is persisted as one int.
 */
using UnityEngine;
using System.IO;

public class QuestTrigger_GetFame : QuestTrigger {
	
	public QuestTrigger_GetFame(Quest owner,int id,AutoGenerate.Type.QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("Fame get , num " + CompleteNum + ", targetNum " + _targetNum);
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
			case MsgQuestDefine.GetFame:
				// The body is the amount of fame; with a target of 100 and 90 counted, a gain of
				// 25 stores 100.
				CompleteNum += System.Convert.ToInt32(msg.msgBody);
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
		
		// Passes false to the attack view, while most other triggers call it with no argument.
		QuestGotoHelp.GotoAttackView(false);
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
		string questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str).Replace("$TargetNum", _targetNum.ToString());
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
