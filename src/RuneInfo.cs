/*
 * Base for rune definitions. Each instance holds a rune id and looks up its RuneProperty row in
 * the shared character data on every access. From that row it builds localized name, description
 * and use-target text. Init must run first, because it sets the id that every lookup needs and
 * then caches the description strings. CanUsedByOwner checks UseTarget and UseTargetSubTypes to
 * decide whether a hero or building may equip the rune. ExecuteEffect and DeEffect send a target
 * to the matching UnitBuffManager, and Effect calls the subclass AddBuffs only after the sub-type
 * filter passes.
 */
using System;
using System.Globalization;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate.Data;

/// <summary>
/// 符文信息
/// </summary>
public abstract class RuneInfo
{
	#region 属性
	/// <summary>
	/// Key under which this rune's buffs are added and later removed. Init sets its target to All,
	/// and the soldier/pet Effect overload rewrites its target and sub-type list before adding
	/// buffs.
	/// </summary>
	public readonly UnitBuffAffectSource buffSource = new UnitBuffAffectSource();
	/// <summary>
	/// Rune id held only in the form returned by BufferBite.Bite; null until id is first set.
	/// </summary>
	private byte[] _idBytes;
	//描述
	protected string _description;
	//描述名
	protected string _descriptionName;
	//使用目标描述
	protected string _useTargetDescription;
	/// <summary>
	/// Display-name caches, filled on first read and reused after that.
	/// </summary>
	private string _displayName;
	private string _displayNameWithLevel;
	
	/// <summary>
	/// In the first slot of a sub-type list, "all" means every sub-type; the melee and range tokens
	/// pick the reflect variant in RuneReflectHurt.
	/// </summary>
	protected const string c_type_all = "all";
	protected const string c_type_melee = "melee";
	protected const string c_type_range = "range";

	/// <summary>
	/// Chooses how GetParamString formats a raw parameter string; txt treats the string as a
	/// localization key.
	/// </summary>
	protected enum ParamType
	{
		percentage = 0,
		int_n = 1,
		float_n = 2,
		txt = 3,
	}
	
	/// <summary>
	/// 符文id
	/// </summary>
	public int id
	{
		get
		{
			// An unset id reads as 0.
			if (_idBytes == null)
			{
				return 0;
			}
			return BufferBite.DebiteInt(_idBytes);
		}
		set
		{
			_idBytes = BufferBite.Bite(value);
		}
	}

	/// <summary>
	/// Returns parameter paramIdx formatted for description text, or an empty string when there are
	/// no parameters or the index is past the end. Float and percentage values are parsed with the
	/// invariant culture, so config values must use '.' as the decimal separator, and non-numeric
	/// text makes float.Parse throw.
	/// </summary>
	protected string GetParamString(int paramIdx ,ParamType paramType)
	{
		if (runeProperty.Parameters ==null || paramIdx >= runeProperty.Parameters.Length)
		{
			return string.Empty;
		}
		
		if (paramType == ParamType.int_n)
		{
			int a = 0;
			// A non-integer parameter is logged and then shown as "0", since a failed TryParse
			// leaves a at 0.
			if (!int.TryParse(runeProperty.Parameters[paramIdx], out a))
			{
				Debug.LogError("Param Error, rune:" + runeProperty.RuneName + ",param:" + runeProperty.Parameters[paramIdx] + ",NOT INT!");
			}

			return a.ToString();
		}

		if (paramType == ParamType.float_n)
		{
			return float.Parse(runeProperty.Parameters[paramIdx], CultureInfo.InvariantCulture).ToString();
		}
		else if (paramType == ParamType.percentage)
		{
			// Stored as a fraction: "0.5" becomes 50 and is returned as "50%".
			float a = float.Parse(runeProperty.Parameters[paramIdx], CultureInfo.InvariantCulture)*100f;
			return a + "%";
		}
		// txt, and any other value, falls through to a localization lookup that uses the parameter
		// as the key.
		return Localization.instance.Get(runeProperty.Parameters[paramIdx]);
	}

	/// <summary>
	/// 取得符文描述
	/// </summary>
	protected abstract string GetDescription{get;}

	public string DisplayName
	{
		get
		{
			if (string.IsNullOrEmpty(_displayName))
			{
				_displayName = Localization.instance.Get("NAME_" + runeProperty.RuneName.ToUpper());
			}
			return _displayName;
		}
	}

	public string DisplayNameWithLevel
	{
		get
		{
			if (string.IsNullOrEmpty(_displayNameWithLevel))
			{
				// Combines the display name, the localized HERO_LEVEL text and the level, so a
				// level 3 rune reads as "Name(<HERO_LEVEL text>3)".
				_displayNameWithLevel = string.Format("{0}({1}{2})", DisplayName, Localization.instance.Get("HERO_LEVEL"), runeProperty.Level);
			}
			return _displayNameWithLevel;
		}
	}

	public string Description
	{
		get
		{
			return _description;
		}
	}

	public string UseTargetDescription
	{
		get
		{
			return _useTargetDescription;
		}
	}

	public string SpriteName
	{
		get
		{
			return "rune_" + runeProperty.RuneName.ToLower();
		}
	}

	public RuneProperty runeProperty
	{
		get
		{
			// Looked up again on every access and never cached, so members that read it several
			// times repeat the lookup.
			return CharacterDefineData.Instance.Manager.RunePropertyData.GetPropertyByKeyName(id);
		}
	}

	/// <summary>
	/// 取得使用目标描述
	/// </summary>
	protected virtual string GetUseTargetDescription
	{
		get
		{
			// With no sub-types, or "all" first, any target of the use type fits, and the key is
			// "All_" plus the UseTarget value.
			if (runeProperty.UseTargetSubTypes == null || runeProperty.UseTargetSubTypes.Length == 0 || runeProperty.UseTargetSubTypes[0].Equals(c_type_all))
			{
				return Localization.instance.Get("All_" + runeProperty.UseTarget);
			}

			string targets = string.Empty;
			// Joins each sub-type's localized name with commas. Heroes use "HERO_NAME_" +
			// sub-type; buildings and towers use sub-type + "_NAME". Any other use-target type
			// gives an empty string.
			switch (runeProperty.UseTarget)
			{
				case RuneUseTargetType.Hero:
					for (int i = 0; i < runeProperty.UseTargetSubTypes.Length; i++)
					{
						if (i == 0)
						{
							targets += Localization.instance.Get("HERO_NAME_" + runeProperty.UseTargetSubTypes[i]);
						}
						else
						{
							targets = targets + "," + Localization.instance.Get("HERO_NAME_" + runeProperty.UseTargetSubTypes[i]);
						}
					}
					break;
				case RuneUseTargetType.Building:
				case RuneUseTargetType.Tower:
					for (int i = 0; i < runeProperty.UseTargetSubTypes.Length; i++)
					{
						if (i == 0)
						{
							targets += Localization.instance.Get(runeProperty.UseTargetSubTypes[i] + "_NAME");
						}
						else
						{
							targets = targets + "," + Localization.instance.Get(runeProperty.UseTargetSubTypes[i] + "_NAME");
						}
					}
					break;
			}
			return targets;
		}
	}
	#endregion //边际属性

	#region public方法
	/// <summary>
	/// Order matters: id is set first because runeProperty reads it, and _descriptionName must
	/// exist before GetDescription, which subclasses build from it.
	/// </summary>
	public void Init(int runeId)
	{
		id = runeId;
		_descriptionName = "DESC_" + runeProperty.RuneName;
		_description = GetDescription;
		_useTargetDescription = Localization.instance.Get("UI_RUNE_EQUIP_LIMIT")+GetUseTargetDescription;

		buffSource.buffTarget = UnitBuffAffectSource.BuffTarget.All;		
	}

	/// <summary>
	/// Linear scan that returns the first item linking to this rune id, or null when none does.
	/// </summary>
	public static ItemProperty GetItemProperty(int id)
	{
		foreach (ItemProperty itemProperty in CharacterDefineData.Instance.Manager.ItemPropertyData.ItemPropertyList)
		{
			if (itemProperty.RelevanceType == ItemRelevaceType.Rune && itemProperty.RelevanceId == id)
			{
				return itemProperty;
			}
		}
		return null;
	}

	public static RuneProperty GetRunePropertyByItemId(int itemId)
	{
		ItemProperty itemProperty = CharacterDefineData.Instance.Manager.ItemPropertyData.GetPropertyByKeyName(itemId);
		// Resolves the item first, then the rune it links to through RelevanceId.
		return CharacterDefineData.Instance.Manager.RunePropertyData.GetPropertyByKeyName(itemProperty.RelevanceId);
	}

	public static RuneProperty GetRunePropertyById(int runeId)
	{
		return CharacterDefineData.Instance.Manager.RunePropertyData.GetPropertyByKeyName(runeId);
	}

	public static RuneProperty FindRuneProperty(string runeName, int level)
	{
		foreach (RuneProperty property in CharacterDefineData.Instance.Manager.RunePropertyData.RunePropertyList)
		{
			if (property.RuneName.Equals(runeName) && property.Level == level)
			{
				return property;
			}
		}
		return null;
	}

	/// <summary>
	/// Linear scan by Id, unlike GetRunePropertyById, which uses the keyed lookup; returns null
	/// when nothing matches.
	/// </summary>
	public static RuneProperty FindRunePropertyById(int id)
	{
		foreach (RuneProperty property in CharacterDefineData.Instance.Manager.RunePropertyData.RunePropertyList)
		{
			if (property.Id == id)
			{
				return property;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns an empty string for an unknown id; otherwise uses the same key scheme as
	/// DisplayName, without caching.
	/// </summary>
	public static string GetDisplayNameByRuneId(int id)
	{
		RuneProperty property = FindRunePropertyById(id);
		if (property == null)
		{
			return string.Empty;
		}
		return Localization.instance.Get("NAME_" + property.RuneName.ToUpper());
	}

	/// <summary>
	/// 能否被拥有者使用
	/// </summary>
	public bool CanUsedByOwner(object owner)
	{
		// The name stays empty when the owner's type doesn't fit UseTarget, which makes the method
		// return false.
		string ownerName = string.Empty;
		switch (runeProperty.UseTarget)
		{
			case RuneUseTargetType.Hero:
				if (owner is HeroBase)
				{
					HeroBase hero = owner as HeroBase;
					ownerName = hero.HeroName.ToString();
				}
				break;
			case RuneUseTargetType.Building:
				if (owner is BuildingBase)
				{
					BuildingBase building = owner as BuildingBase;
					// Buildings and towers are named by their BuildingType enum name and heroes by
					// HeroName, so sub-type strings must match those names exactly.
					ownerName = ((BuildingType)building.BuildingType).ToString();
				}
				break;
			case RuneUseTargetType.Tower:
				if (owner is BuildingTower1)
				{
					BuildingBase tower = owner as BuildingBase;
					ownerName = ((BuildingType)tower.BuildingType).ToString();
				}
				break;
		}

		if (ownerName.Equals(string.Empty))
		{
			return false;
		}

		// Once the owner type matches, an empty sub-type list accepts it. Otherwise an "all" entry
		// or an exact name match is needed, so ["A","B"] accepts an owner named "B".
		if (runeProperty.UseTargetSubTypes == null || runeProperty.UseTargetSubTypes.Length == 0)
		{
			return true;
		}

		for (int i = 0; i < runeProperty.UseTargetSubTypes.Length; i++)
		{
			if (runeProperty.UseTargetSubTypes[i].Equals(c_type_all) || runeProperty.UseTargetSubTypes[i].Equals(ownerName))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 符文生效
	/// </summary>
	public void ExecuteEffect(object target)
	{
		// Hero, building and tower targets must be of the expected type, or nothing happens.
		// Soldier and pet runes ignore target and buff the level-wide unit manager.
		switch (runeProperty.EffectTarget)
		{
			case RuneEffectTargetType.Hero:
				if (target is HeroBase)
				{
					HeroBase hero = target as HeroBase;
					Effect(hero.unitBuffManager, hero.HeroName.ToString());
				}
				break;
			case RuneEffectTargetType.Soldier:
			case RuneEffectTargetType.Pet:
				Effect(Level.Instance.unitManager.unitBuffManager);
				break;
			case RuneEffectTargetType.Building:
				if (target is BuildingBase)
				{
					BuildingBase building = target as BuildingBase;
					Effect(building.unitBuffManager, ((BuildingType)building.BuildingType).ToString());
				}
				break;
			case RuneEffectTargetType.Tower:
				if (target is BuildingTower1)
				{
					BuildingTower1 tower = target as BuildingTower1;
					Effect(tower.unitBuffManager, ((BuildingType)tower.BuildingType).ToString());
				}
				break;
		}
	}

	/// <summary>
	/// 符文失效
	/// </summary>
	public void DeEffect(object target)
	{
		// Mirrors ExecuteEffect, so buffs are removed from the same manager that received them.
		switch (runeProperty.EffectTarget)
		{
			case RuneEffectTargetType.Hero:
				if (target is HeroBase)
				{
					HeroBase hero = target as HeroBase;
					DeEffect(hero.unitBuffManager);
				}
				break;
			case RuneEffectTargetType.Soldier:
				DeEffect(Level.Instance.unitManager.unitBuffManager);
				break;
			case RuneEffectTargetType.Pet:
				DeEffect(Level.Instance.unitManager.unitBuffManager);
				break;
			case RuneEffectTargetType.Building:
				if (target is BuildingBase)
				{
					BuildingBase building = target as BuildingBase;
					DeEffect(building.unitBuffManager);
				}
				break;
			case RuneEffectTargetType.Tower:
				if (target is BuildingTower1)
				{
					BuildingTower1 tower = target as BuildingTower1;
					DeEffect(tower.unitBuffManager);
				}
				break;
		}
	}
	#endregion //公有方法

	#region 消息响应
	#endregion // 消息响应

	#region 内部方法
	/// <summary>
	/// Used for heroes, buildings and towers. No effect sub-types means no buffs; "all" first means
	/// buffs regardless of subName; otherwise buffs apply only when subName equals one of the
	/// entries.
	/// </summary>
	protected virtual void Effect(UnitBuffManager unitBuffManager, string subName)
	{
		if (runeProperty.EffectTargetSubTypes == null || runeProperty.EffectTargetSubTypes.Length == 0)
		{
			return;
		}

		// Cleared so sub-type ids left by an earlier soldier or pet call don't carry over.
		buffSource.subTargetTypes.Clear();
		if (runeProperty.EffectTargetSubTypes[0].Equals(c_type_all))
		{
			AddBuffs(unitBuffManager);
			return;
		}

		for (int i = 0; i < runeProperty.EffectTargetSubTypes.Length; i++)
		{
			if (runeProperty.EffectTargetSubTypes[i].Equals(subName))
			{
				AddBuffs(unitBuffManager);
				return;
			}
		}
	}

	/// <summary>
	/// Sets buffTarget to Troops or Pets. Unless the first entry is "all", it stores each sub-type
	/// as its TroopName or PetName enum value; a name missing from the enum makes Enum.Parse throw.
	/// </summary>
	protected virtual void Effect(UnitBuffManager unitBuffManager)
	{
		if (runeProperty.EffectTargetSubTypes == null || runeProperty.EffectTargetSubTypes.Length == 0)
		{
			return;
		}

		buffSource.subTargetTypes.Clear();
		if (runeProperty.EffectTarget == RuneEffectTargetType.Soldier)
		{
			buffSource.buffTarget = UnitBuffAffectSource.BuffTarget.Troops;
			if (!runeProperty.EffectTargetSubTypes[0].Equals(c_type_all))
			{
				for (int i = 0; i < runeProperty.EffectTargetSubTypes.Length; i++)
				{
					int troopType = (int)Enum.Parse(typeof(TroopName), runeProperty.EffectTargetSubTypes[i]);
					buffSource.subTargetTypes.Add(troopType);
				}
			}
		}
		else if (runeProperty.EffectTarget == RuneEffectTargetType.Pet)
		{
			buffSource.buffTarget = UnitBuffAffectSource.BuffTarget.Pets;
			if (!runeProperty.EffectTargetSubTypes[0].Equals(c_type_all))
			{
				for (int i = 0; i < runeProperty.EffectTargetSubTypes.Length; i++)
				{
					int petType = (int)Enum.Parse(typeof(PetName), runeProperty.EffectTargetSubTypes[i]);
					buffSource.subTargetTypes.Add(petType);
				}
			}
		}
		AddBuffs(unitBuffManager);
	}

	protected virtual void DeEffect(UnitBuffManager unitBuffManager)
	{
		// Removal is keyed on buffSource, the object the subclasses pass to AddBuff.
		unitBuffManager.RemoveBuff(buffSource, UnitBuff.BuffType.None);
	}

	/// <summary>
	/// Empty by default; subclasses add their buffs here, reading parameters from runeProperty.
	/// </summary>
	protected virtual void AddBuffs(UnitBuffManager buffManager)
	{
	}
	#endregion //内部方法
}
