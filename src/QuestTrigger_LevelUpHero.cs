/*
 * Tracks a hero's level against a target. Check reads levels from the hero summon manager on each
 * call, using either the parsed hero's level or, when no hero is given, the highest level among
 * all HeroName values. It latches isTriggered once that level meets the target, and because
 * progress is recomputed, ReadData and WriteData store nothing.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;

public class QuestTrigger_LevelUpHero : QuestTrigger {
	protected int _heroType;
	
	public QuestTrigger_LevelUpHero(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		// A positive value names one hero; if the manager or that hero's info is missing,
		// CompleteNum keeps its previous value.
		if(_heroType > 0)
		{
			if(Level.Instance.PlayerRole.GetHeroSummonManager() != null && Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroInfoByType((HeroName)_heroType) != null)
			{
				CompleteNum = Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroInfoByType((HeroName)_heroType).Level;
			}
		}
		else
		{
			int heroMaxLv = 0;
			// Scans hero type values from 1 up to the number of HeroName members and skips heroes
			// without info; levels 3 and 7 give 7.
			for(int i = 1 ; i <= System.Enum.GetValues(typeof(HeroName)).Length ; i++)
			{
				if(Level.Instance.PlayerRole.GetHeroSummonManager() != null)
				{
					HeroInfo info = Level.Instance.PlayerRole.GetHeroSummonManager().GetHeroInfoByType((HeroName)i);
					if(info != null)
					{
						if(info.Level > heroMaxLv)
						{
							heroMaxLv = info.Level;
						}
					}
				}
			}
			CompleteNum = heroMaxLv;
		}
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			if(_heroType > 0)
				QuestManager.DebugLog((HeroName)_heroType + "reach lv" + _targetNum);
			else
				QuestManager.DebugLog("some hero reach lv" + _targetNum);
		}
	}

	public override void Goto()
	{
		if(isTriggered)
			return;
		QuestGotoHelp.GotoHeroListView(-1);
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
		// -1 selects the key variant ending in "3" for a quest about any hero.
		if(_heroType == -1)
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "3");
		}
		else
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
		}

		questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
		questStr = questStr.Replace("$Target",Localization.instance.Get("HERO_NAME_" + ((HeroName)_heroType).ToString().ToUpper()));
		return questStr;
	}

	protected override void ReadData(MemoryStream stream)
	{
	}

	protected override void WriteData (MemoryStream stream)
	{
	}
}
