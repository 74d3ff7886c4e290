/*
 * Counts hero battles, optionally for one hero type. OnUIMsg increments CompleteNum for each
 * HeroBattle message whose body matches the parsed HeroName, or for every message when that value
 * is -1, and caps the count at the target. Check latches isTriggered, and Goto opens the hero list
 * if the wanted hero is not the active one and the attack view otherwise.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;

public class QuestTrigger_HeroBattleTimes : QuestTrigger {
	
	/// <summary>
	/// HeroName value parsed from the target; -1 accepts battles by any hero.
	/// </summary>
	protected int _heroType;
	
	public QuestTrigger_HeroBattleTimes(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("Battle num " + _targetNum);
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
			case MsgQuestDefine.HeroBattle:
				// The body is the type of hero that fought, compared as an int.
				if(_heroType == -1 || _heroType == System.Convert.ToInt32(msg.msgBody))
				{
					CompleteNum ++;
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

		// If a specific hero is wanted and is not the current active hero, the list opens on that
		// hero; otherwise the player goes straight to the attack view.
		if(_heroType > 0 && Level.Instance.PlayerRole.currentActiveHeroName != _heroType)
		{
			QuestGotoHelp.GotoHeroListView(_heroType);
		}
		else
		{
			QuestGotoHelp.GotoAttackView();
		}
	}

	protected override int Version {
		get {
			return 1;
		}
	}
	
	protected override void ParseTarget ()
	{
		_heroType = (int) System.Enum.Parse(typeof(HeroName),_target);
	}
	
	public override string AnalyzeQuestString(string str)
	{
		string questStr;
		if(_heroType == -1)
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "3");
		}
		else
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
		}
		
		questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
		// The hero name key is "HERO_NAME_" plus the upper-cased HeroName.
		questStr = questStr.Replace("$Target",Localization.instance.Get("HERO_NAME_" + ((HeroName)_heroType).ToString().ToUpper()));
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
