/*
 * Holds one owner's rune slots and offers static helpers over the rune data. Init sizes the slot
 * list by owner type; after that, the fill, assemble and lock calls address slots by index and
 * ignore ids out of range. RuneInfo objects come from RuneFactory and are cached in a static
 * dictionary, so every caller asking for the same id gets the same instance. The troop bonus
 * methods add up, over slots holding a rune, the values the level-wide buff manager keeps under
 * each rune's buffSource.
 */
using UnityEngine;
using System.Collections.Generic;
using AutoGenerate.Type;
using Message;
using AutoGenerate.Data;

/// <summary>
/// 符文管理器
/// </summary>
public class RuneManager
{
	#region 属性
	/// <summary>
	/// Buildings get one slot; any other owner gets six.
	/// </summary>
	private const int SlotCountBuilding = 1;
	private const int SlotCountHero = 6;

	private object _owner;
	private readonly List<RuneSlot> _runeSlots = new List<RuneSlot>();
	/// <summary>
	/// Shared by all managers; entries are never removed.
	/// </summary>
	private static readonly Dictionary<int, RuneInfo> _runeInfos = new Dictionary<int, RuneInfo>();
	
	public static RuneInfo GetRuneInfo(int id)
	{
		// An id of zero or below means no rune and gives null.
		if (id <= 0)
		{
			return null;
		}
		if (!_runeInfos.ContainsKey(id))
		{
			_runeInfos[id] = RuneFactory.CreateRune(id);
		}
		return _runeInfos[id];
	}

	/// <summary>
	/// 取得能使用的符文
	/// </summary>
	public static void GetCanUsedRunes(object owner, List<ItemMacro> allItems, List<RuneInfo> canUsedItems)
	{
		// Clears the output list, then adds each distinct rune from the items that the owner may
		// equip. Items not linked to a rune are skipped, and a rune already added by an earlier
		// item is not added again.
		canUsedItems.Clear();
		for (int i = 0; i < allItems.Count; i++)
		{
			var itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(allItems[i].ItemId);
			if (itemProperty == null || itemProperty.RelevanceType != ItemRelevaceType.Rune)
			{
				continue;
			}

			var rune = GetRuneInfo(itemProperty.RelevanceId);
			if (rune == null)
			{
				continue;
			}

			RuneInfo inUserdRune = canUsedItems.Find((item) => { return item.id == rune.id; });
			if (inUserdRune == null && rune.CanUsedByOwner(owner))
			{
				canUsedItems.Add(rune);
			}
		}
	}

	public static int GetRuneMaxLevel(int runeId)
	{
		// Ids are read as type*100 + level, as GetRuneProperty also assumes. For runeId 10203 the
		// type is 102. The scan stops at the first id of type 103 or higher, and if the entry
		// before it has type 102, that entry's level is returned.
		int runeName = runeId/100;
		// The first entry of a higher type; the entry just before it is this type's top level.
		// This relies on the list being sorted by id.
		List<RuneProperty> ls = CharacterDefineData.Instance.Manager.RunePropertyData.RunePropertyList;
		for (int i = 0;i < ls.Count;i++)
		{
			if (ls[i].Id / 100 > runeName)
			{
				if(i == 0)
					return 0;
				if (ls[i - 1].Id/100 == runeName)
					return ls[i - 1].Level;

				return 0;
			}
		}

		// No higher type was found, so only the last entry can be this type; the result is 0 when
		// it isn't.
		RuneProperty proper = CharacterDefineData.Instance.Manager.RunePropertyData.RunePropertyList[CharacterDefineData.Instance.Manager.RunePropertyData.RunePropertyList.Count-1];
		if (proper.Id/100 == runeName)
		{
			return proper.Level;
		}

		return 0;
	}
	public static RuneProperty GetRuneProperty(int runeId,int lv)
	{
		// Keeps the type part and replaces the level: runeId 10203 with lv 5 gives 10205.
		int id = runeId / 100*100 + lv;
		RuneProperty opt = CharacterDefineData.Instance.Manager.RunePropertyData.GetPropertyByKeyName(id);
		return opt;
	}
	#endregion //边际属性

	#region public方法
	public void Init(object owner)
	{
		// Clears earlier slots so Init can run again for a new owner.
		_runeSlots.Clear();
		
		_owner = owner;
		int slotCount = (owner is BuildingBase) ? SlotCountBuilding : SlotCountHero;
		for (int i = 0; i < slotCount; i++)
		{
			RuneSlot slot = new RuneSlot(owner);
			_runeSlots.Add(slot);	
		}
	}

	public void SetUnlockSlot(int slotId)
	{
		if (slotId < 0 || slotId >= _runeSlots.Count)
		{
			return;
		}
		_runeSlots[slotId].SetLock(false);
	}
	
	/// <summary>
	/// 根据战法栏描述文件查询，填充符文槽。
	/// </summary>
	public void FillSlot(int slotId, bool bUnLock, int runeId)
	{
		if (slotId < 0 || slotId >= _runeSlots.Count)
		{
			return;
		}

		// When bUnLock is false, the slot is left as it was, locked or not.
		if (bUnLock)
		{
			_runeSlots[slotId].SetLock(false);
			_runeSlots[slotId].Assemble(runeId);
		}
	}

	/// <summary>
	/// 符文槽是否锁定
	/// </summary>
	public bool IsSlotLock(int slotId)
	{
		if (slotId < 0 || slotId >= _runeSlots.Count)
		{
			// A slot id out of range reports as locked.
			return true;
		}
		return _runeSlots[slotId].Islock();
	}

	public void AssembleRune(int slotId, int runeId)
	{
		if (slotId < 0 || slotId >= _runeSlots.Count)
		{
			return;
		}
		// Also unlocks the slot, unlike FillSlot with bUnLock false.
		_runeSlots[slotId].SetLock(false);
		_runeSlots[slotId].Assemble(runeId);
	}

	public void DeAssembleAll()
	{
		for (int i = 0; i < _runeSlots.Count; i++)
		{
			_runeSlots[i].DeAssemble();
		}
	}

	public int GetMaxCount()
	{
		return _runeSlots.Count;
	}

	public RuneSlot GetSlotAtIdx(int idx)
	{
		return (idx > (GetMaxCount()-1))?null:_runeSlots[idx];
	}

	public List<RuneSlot> GetSlotList()
	{
		return _runeSlots;
	}

	public bool HasSameTypeRuneInSlot(int runeId)
	{
		// Compares rune names only, so another level of the same rune counts as the same type;
		// locked and empty slots are skipped.
		RuneProperty property = RuneInfo.FindRunePropertyById(runeId);
		string runeName = property.RuneName;
		bool sameName = false;
		for (int i = 0; i < _runeSlots.Count; i++)
		{
			if (_runeSlots[i].Islock() ||
				!_runeSlots[i].HasRuneInSlot() ) 
			{
				continue;
			}
			RuneProperty prop = RuneInfo.FindRunePropertyById(_runeSlots[i].RuneId);
			string name = prop.RuneName;
			
			if (runeName == name)
			{
				sameName = true;
				break;
			}
		}
		return sameName;
	}
	
	/// <summary>
	/// 取得士兵属性加成
	/// </summary>
	public float GetRuneAddedTroopDps(int soldierType, float baseValue)
	{
		// Sums flat and percentage bonuses over the slots, then returns only the gain: base 100
		// with 20% and +10 gives 100*1.2+10-100 = 30.
		float addDps = 0;
		float addDpsP = 0;
		//伤害加成
		{
			for (int i = 0; i < _runeSlots.Count; i++)
			{
				RuneInfo runeInfo = _runeSlots[i].runeInfo;
			
				if (runeInfo == null)
				{
					continue;
				}

				addDps += Level.Instance.unitManager.unitBuffManager.GetBuffValue(runeInfo.buffSource, UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.Troops, soldierType);
				addDpsP += Level.Instance.unitManager.unitBuffManager.GetBuffValueP(runeInfo.buffSource, UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.Troops, soldierType);
			}
		}
		return (baseValue * (1 + addDpsP) + addDps - baseValue);
	}
	
	/// <summary>
	/// 取得士兵血量加成
	/// </summary>
	public float GetRuneAddedTroopHp(int soldierType, float baseValue)
	{
		// Same formula as GetRuneAddedTroopDps, using AddHp buffs.
		float addHp = 0;
		float addHpP = 0;
		//血量加成
		{
			for (int i = 0; i < _runeSlots.Count; i++)
			{
				RuneInfo runeInfo = _runeSlots[i].runeInfo;
				if (runeInfo == null)
				{
					continue;
				}
				
				addHp += Level.Instance.unitManager.unitBuffManager.GetBuffValue(runeInfo.buffSource, UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Troops, soldierType);
				addHpP += Level.Instance.unitManager.unitBuffManager.GetBuffValueP(runeInfo.buffSource, UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Troops, soldierType);
			}
		}
		return (baseValue*(1+addHpP)+addHp - baseValue);
	}
	#endregion //公有方法

	#region 消息响应

	#endregion // 消息响应

	#region 内部方法

	#endregion //内部方法
}
