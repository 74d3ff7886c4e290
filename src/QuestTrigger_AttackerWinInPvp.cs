/*
 * Counts PVP attack wins that earn at least a given number of stars. ParseTarget reads the star
 * threshold from the target, and OnUIMsg increments CompleteNum for each qualifying PVPWin
 * message. Check clamps the count to the target and latches isTriggered, and CompleteNum is
 * persisted as one int.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;

public class QuestTrigger_AttackerWinInPvp : QuestTrigger {
	/// <summary>
	/// Minimum stars a win needs to count; -1 lets every win count.
	/// </summary>
	private int _attackStars;

	public QuestTrigger_AttackerWinInPvp(Quest owner, int id, QuestTriggerType triggerType, string target, int targetNum) : base(owner, id, triggerType, target, targetNum) {
	}

	public override void Check ()
	{
		if(isTriggered)
			return;

		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("pvp win with " + _attackStars + "num" + _targetNum);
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
			case MsgQuestDefine.PVPWin:
				// The message body is the number of stars earned; with a threshold of 2, a 3-star
				// win counts and a 1-star win does not.
				if(_attackStars == -1 || _attackStars <= System.Convert.ToInt32(msg.msgBody))
					CompleteNum ++;
				break;
			}
		}
	}

	public override void Goto ()
	{
		if(isTriggered)
			return;
		
		QuestGotoHelp.GotoAttackView();
	}

	protected override int Version {
		get {
			return 1;
		}
	}
	
	protected override void ParseTarget ()
	{
		_attackStars = int.Parse(_target);
	}
	
	public override string AnalyzeQuestString(string str)
	{
		string questStr;
		if(_attackStars == -1)
		{
			// The int 3 is appended to the key here, which gives the same "3" variant used by the
			// other triggers for unfiltered targets.
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + 3);
		}
		else
		{
			questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
		}

		questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
		questStr = questStr.Replace("$Target",_attackStars.ToString());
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
