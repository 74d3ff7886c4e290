/*
 * Tracks how many constructed buildings of one type have reached a level. Unlike the
 * message-driven triggers, Check recounts the player's building list on each call and writes the
 * clamped count to CompleteNum, so ReadData and WriteData store nothing. ParseTarget splits the
 * target into a building type and an optional level, and Goto and AnalyzeQuestString reuse both
 * values.
 */
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Type;

/// <summary>
/// 任务触发器：建造buidling 到某个等级
/// </summary>
public class QuestTrigger_BuildBuilding : QuestTrigger {
	
	/// <summary>
	/// Stays -1 when no building type was parsed, which makes Check return without counting.
	/// </summary>
	protected int _buildingType;
	/// <summary>
	/// Stays -1 when the target gives no level.
	/// </summary>
	protected int _buildingLv;
	
	public QuestTrigger_BuildBuilding(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(_buildingType < 0 || isTriggered)
			return;
		
		int num = 0;
		List<BuildingBase> buildingList = Level.Instance.PlayerRole.BuildingList;
		if(buildingList == null) return;
		// A missing level is treated as level 1, so any created building of the type counts.
		int lv = _buildingLv > 0 ? _buildingLv : 1;
		foreach(BuildingBase bb in buildingList)
		{
			if(bb.IsCreated() && bb.BuildingType == _buildingType && bb.BuildingLevel >= lv)
				num ++;
		}
		// For example, 3 matching buildings against a target of 2 store 2 and trigger, while 1
		// building stores 1 and waits.
		CompleteNum = (num <= _targetNum ? num : _targetNum);
		if(num >= _targetNum)
		{
			isTriggered = true;
			QuestManager.DebugLog("BuildBuilding reached target " + (BuildingType) _buildingType + ", lv " + _buildingLv + ", num " + num + ", targetNum " + _targetNum);
		}
	}
	
	public override void Goto()
	{
		if(isTriggered)
			return;
		
		QuestGotoHelp.GotoBuildingBuilding((BuildingType) _buildingType, _buildingLv);
	}
	
	protected override int Version {
		get {
			return 1;
		}
	}
	
	protected override void ParseTarget ()
	{
		// Splitting on '[', ',' and ']' turns "GoldMine[3]" into "GoldMine", "3" and a trailing
		// empty part, so parts[1] holds the level.
		string[] parts = System.Text.RegularExpressions.Regex.Split(_target,"[\\[,\\]]");
		
		QuestManager.DebugLog("parse target:");
		_buildingType = -1;
		if(parts.Length >= 1)
			_buildingType = (int)System.Enum.Parse(typeof(BuildingType),parts[0]);
		_buildingLv = -1;
		if(parts.Length >= 2)
			_buildingLv = int.Parse(parts[1]);
	}
	
	public override string AnalyzeQuestString (string str)
	{
		string questStr;
		// A target count of 1 picks suffix "4" whatever the type or level; otherwise no type picks
		// "3", no level picks "2", and a type with a level uses the plain key.
		if(_targetNum == 1)
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "4");
		}
		else if(_buildingType == -1)
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "3");
		}
		else
		{
			if(_buildingLv == -1)
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "2");
			else
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
		}
		
		questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
		if(_buildingType > 0)
		{
			questStr = questStr.Replace("$Target",Localization.instance.Get(((BuildingType)_buildingType).ToString() + "_NAME"));
		}
		questStr = questStr.Replace("$Lv",_buildingLv.ToString());
		return questStr;
	}
	
	protected override void ReadData (System.IO.MemoryStream stream)
	{
		
	}
	
	protected override void WriteData (System.IO.MemoryStream stream)
	{
		
	}
}
