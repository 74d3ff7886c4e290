/*
 * Counts troops assisted toward a target. OnUIMsg adds the per-troop-type counts from Assist
 * messages into CompleteNum without a cap, and Check later clamps the count to the target and
 * latches isTriggered. ParseTarget turns the target text into a TroopName value, which both
 * filters the messages and chooses the localized description. CompleteNum is written and read as a
 * single int by WriteData and ReadData, so accumulated progress can be restored.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using AutoGenerate.Type;

public class QuestTrigger_AssistTroops :QuestTrigger {
	
	/// <summary>
	/// TroopName value parsed from the target; zero or a negative value lets every troop type
	/// count.
	/// </summary>
	protected int _soldierType;
	
	public QuestTrigger_AssistTroops(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("Assist " + ((TroopName) _soldierType) + ", targetNum " + _targetNum);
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
			case MsgQuestDefine.Assist:
			{
				// The body maps troop type to number assisted; for example {1:3, 2:5} adds 5 when
				// _soldierType is 2 and 8 when it is 0.
				Dictionary<int,int> pair = (Dictionary<int,int>)msg.msgBody;
				foreach(int solType in pair.Keys)
				{
					int num = pair[solType];
					if(_soldierType <= 0 || solType == _soldierType)
						CompleteNum += num;
				}
			}
			break;
			}
		}
	}

	public override void Goto()
	{
		if(isTriggered)
			return;
		
		QuestGotoHelp.GotoMessageView();
	}

	protected override int Version {
		get {
			return 1;
		}
	}

	protected override void ParseTarget ()
	{
		_soldierType = (int) System.Enum.Parse(typeof(TroopName),_target);
	}

	public override string AnalyzeQuestString (string str)
	{
		string questStr = _triggerType.ToString().ToUpper() + str;
		// Targets without a troop type use the key variant ending in "3" and get no $Target
		// substitution below.
		if (_soldierType <= 0)
		{
			questStr += "3";
		}
		
		questStr = LeLocalization.Dynamic.Get(questStr);
		
		questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
		if (_soldierType > 0)
		{
			questStr = questStr.Replace("$Target",Localization.instance.Get("TROOP_DETAIL_TROOPNAME_" + ((TroopName)_soldierType).ToString().ToUpper()));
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
