/*
 * Counts gained items that match a filter parsed from the target. ParseTarget turns the target
 * into an item category plus a sub id and a name. ParseMsg checks the GainItemData body of each
 * GainItem message against that filter and increments CompleteNum on a match. Check clamps
 * CompleteNum to the target and latches isTriggered, while the same filter state picks the view in
 * Goto and the key variant in AnalyzeQuestString. CompleteNum is persisted as one int, and
 * subclasses send other message types through the virtual ParseMsg.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.Data;

public class QuestTrigger_GainItem :QuestTrigger {
	/// <summary>
	/// Item category the quest asks for; Any counts every gained item whatever its data.
	/// </summary>
	public enum QuestItemType{
		Any = 0,
		Equip = 1,
		Item = 2,
		Rune = 3,
	}

	/// <summary>
	/// Message body for one gained item, holding its category and the id that ParseMsg looks up in
	/// the item or rune tables.
	/// </summary>
	public class GainItemData
	{
		public QuestItemType questItemType;
		public int itemId;

		public GainItemData(QuestItemType questItemType,int itemId)
		{
			this.questItemType = questItemType;
			this.itemId = itemId;
		}
	}

	protected QuestItemType _itemType;
	/// <summary>
	/// Its meaning depends on _itemType: an EquipType value for Equip, -1 (any) or 1 (named) for
	/// Item, and a required rune level or -1 (any level) for Rune.
	/// </summary>
	protected int _itemSubId;
	/// <summary>
	/// Set only for Item and Rune targets, and holds the item or rune name to match.
	/// </summary>
	protected string _itemName;
	
	public QuestTrigger_GainItem(Quest owner,int id,QuestTriggerType triggerType,string target,int targetNum):
		base(owner,id,triggerType,target,targetNum){}
	
	public override void Check ()
	{
		if(isTriggered)
			return;
		if(CompleteNum >= _targetNum)
		{
			CompleteNum = _targetNum;
			isTriggered = true;
			QuestManager.DebugLog("item " + (EquipType) _itemSubId + "num" + _targetNum);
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
			case MsgQuestDefine.GainItem:{
				ParseMsg(msg);
			}break;
			}
		}
	}

	protected virtual void ParseMsg(MsgQuest msg)
	{
		GainItemData data = msg.msgBody as GainItemData;
		if(data == null)
			return;

		switch(_itemType)
		{
		// Any adds one for every message that has a valid body.
		case QuestItemType.Any:
			CompleteNum++;
			break;
		case QuestItemType.Equip:
			if(data.questItemType == QuestItemType.Equip)
			{
				if(_itemSubId == -1 || _itemSubId == data.itemId)
					CompleteNum ++;
			}
			break;
		case QuestItemType.Item:
			if(data.questItemType == QuestItemType.Item)
			{
				// Item gains are looked up by id; unknown ids and rune-related items are skipped,
				// so runes are not counted as plain items.
				ItemProperty ip = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(data.itemId);
				if(ip == null || ip.RelevanceType == ItemRelevaceType.Rune)
					break;
				// -1 accepts any non-rune item; otherwise the looked-up ItemName must equal the
				// name taken from the target.
				if(_itemSubId == -1)
					CompleteNum ++;
				else if(ip.ItemName == _itemName)
					CompleteNum ++;
			}
			break;
		case QuestItemType.Rune:
			if(data.questItemType == QuestItemType.Item || data.questItemType == QuestItemType.Rune)
			{
				// A rune can arrive tagged as Item or as Rune; both are resolved through the rune
				// table, and ids without rune data are ignored.
				RuneProperty rp = RuneInfo.GetRunePropertyByItemId(data.itemId);
				if(rp == null)
					break;
				// For a Rune target named "-1", any rune counts; -1 in _itemSubId accepts any level.
				if(_itemName.Equals("-1"))
				{
					if(_itemSubId == -1 || _itemSubId == rp.Level)
						CompleteNum ++;
				}
				else if(rp.RuneName == _itemName)
				{
					if(_itemSubId == -1 || _itemSubId == rp.Level)
						CompleteNum ++;
				}
			}
			break;
		}

	}
	
	public override void Goto()
	{
		if(isTriggered)
			return;

		if(_itemType == QuestItemType.Equip)
		{
			QuestGotoHelp.GotoInventoryView();
		}
		else if(_itemType == QuestItemType.Rune)
		{
			QuestGotoHelp.GotoRuneBagView();
		}
		else
		{
			QuestGotoHelp.GotoItemBagView();
		}
	}

	protected override int Version {
		get {
			return 1;
		}
	}

	protected override void ParseTarget ()
	{
		// "-1" or "Any" means any item and bypasses the colon format.
		if(_target.Equals("-1") || _target.Equals("Any"))
		{
			_itemType = QuestItemType.Any;
			_itemSubId = -1;
			return;
		}

		// Accepted forms are "Equip:<EquipType>", "Item:<name>" and "Rune:<name>" with an optional
		// ":<level>"; "Rune:<name>:3" sets _itemSubId to 3.
		string[] parts = _target.Split(':');
		if(parts.Length > 1)
		{
			_itemType = (QuestItemType) System.Enum.Parse(typeof(QuestItemType),parts[0]);
			switch(_itemType)
			{
			case QuestItemType.Equip:
				_itemSubId = (int) System.Enum.Parse(typeof(EquipType),parts[1]);
				break;
			case QuestItemType.Item:
				_itemName = parts[1];
				if(_itemName.Equals("-1") || _itemName.Equals("Any"))
					_itemSubId = -1;
				else
					_itemSubId = 1;
				break;
			case QuestItemType.Rune:
				_itemName = parts[1];
				_itemSubId = -1;
				if(parts.Length > 2)
					_itemSubId = int.Parse(parts[2]);
				break;
			}
		}
		else
		{
			// A target without a colon is read as a bare EquipType name.
			_itemType = QuestItemType.Equip;
			_itemSubId = (int) System.Enum.Parse(typeof(EquipType),_target);
		}
	}

	public override string AnalyzeQuestString(string str)
	{
		string questStr = string.Empty;
		string targetName = string.Empty;
		// Each category builds its key from the trigger type, a category infix such as _Equip, and
		// str, and uses suffix "3" for the unfiltered case.
		switch(_itemType)
		{
		case QuestItemType.Any:
			if(_itemSubId == -1)
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str + "3");
			else
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + str);
			questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
			break;
		case QuestItemType.Equip:
			if(_itemSubId == -1)
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Equip" + str + "3");
			else
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Equip" + str);
			targetName = Localization.instance.Get(((EquipType)_itemSubId).ToString());
			questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
			questStr = questStr.Replace("$Target",targetName);
			break;
		case QuestItemType.Item:
			targetName = _itemName;
			if(_itemSubId == -1)
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Item" + str + "3");
			else
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Item" + str);
			questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
			questStr = questStr.Replace("$Target",Localization.instance.Get(targetName));
			break;
		case QuestItemType.Rune:
			// Rune keys: an unnamed rune picks "3" for any level and "2" for a set level; a named
			// rune picks "4" for any level and the plain key otherwise. $Level is replaced with
			// _itemSubId even when it is -1.
			if(_itemName == "-1")
			{
				if(_itemSubId == -1)
					questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Rune" + str + "3");
				else
					questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Rune" + str + "2");
			}
			else if(_itemSubId == -1)
			{
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Rune" + str + "4");
			}
			else
			{
				questStr = LeLocalization.Dynamic.Get(_triggerType.ToString().ToUpper() + "_Rune" + str);
			}
			targetName = _itemName;
			questStr = questStr.Replace("$TargetNum",_targetNum.ToString());
			questStr = questStr.Replace("$Target",Localization.instance.Get("NAME_" + targetName));
			questStr = questStr.Replace("$Level",_itemSubId.ToString());
			break;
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
