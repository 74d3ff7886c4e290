/*
 * Builds a list of progress-bar rows describing one building's stats and hands it to the grid base
 * class for display. RefreshItemsByData(building) stores the building, picks rows by its
 * BuildingType, then passes the list to the base overload; FillDataByItemData is the override that
 * copies each row into the matching button. The stored building is reused later: Update rebuilds
 * the rows every frame while the panel is active and the building is a BuildingResourceBase. A
 * clan troops-refreshed message rebuilds them when the building is an alliance center. The message
 * listener is added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AutoGenerate.Type;
using AutoGenerate.Data;

/// <summary>
/// Lists this component under that path in Unity's Add Component menu.
/// </summary>
[AddComponentMenu("UI/Panels/PanelAttributeList")]
internal class PanelAttributeList : PanelGrid
{
	/// <summary>
	/// Last building passed to RefreshItemsByData, kept so Update and OnMsg can rebuild the rows.
	/// While it is null, Update skips the rebuild and the alliance-center check in OnMsg is false,
	/// so neither does anything before the first call.
	/// </summary>
	BuildingBase _building = null;

	public PanelAttributeList()
	{
	}

	/// <summary>
	/// Adds nothing to the base initialisation.
	/// </summary>
	protected override void Init()
	{
		base.Init();
	}

	void OnEnable()
	{
		// Adding here and removing in OnDisable, with the same handler and message id, keeps the
		// panel subscribed only while it is enabled, so a disabled panel ignores clan messages.
		MsgCenter.GUICenter.AddListener(OnMsg, MsgInternalDefine.UIClan);
	}

	void OnDisable()
	{
		MsgCenter.GUICenter.RemoveListener(OnMsg, MsgInternalDefine.UIClan);
	}

	private void OnMsg(MsgBase msg)
	{
		// Unity overloads == so that a destroyed component compares equal to null even while the
		// C# object is still referenced. Returning here stops a message that arrives after
		// destruction from touching the panel.
		if(this == null)
		{
			return;
		}
		// The `as` cast gives null for any message that is not a UIClanMsg, so such messages are
		// ignored, as are UIClanMsg values of any other msgType.
		var typedMsg = msg as UIClanMsg;
		if(typedMsg != null && typedMsg.msgType == MsgUIClanDefine.ClanTroopsRefreshed)
		{
			// A clan troop refresh rebuilds the panel only while it shows an alliance center.
			if(_building is BuildingAllianceCenter)
			{
				// Rebuilding from the stored building rereads the clan manager's donate count used
				// by the alliance center's troop row.
				RefreshItemsByData(_building);
			}
		}
	}

	/// <summary>
	/// The building must not be null, because BuffedHpMax is read from it before any type check.
	/// Each case casts with `as` to the class matching BuildingType. If the runtime object does not
	/// match, the cast yields null and the next member access throws NullReferenceException.
	/// _building is set before the switch, so it keeps the new value even when a case throws.
	/// </summary>
	public void RefreshItemsByData(BuildingBase building)
	{
		_building = building;
		var data = new List<ItemDataBase>();

		// ld1 is the shared first row. Most cases fill it as the HP row. The trap cases turn it
		// into a damage row by overwriting its sprite, label and suffix. FogTrap never adds it.
		var ld1 = new ItemProcessBarData();
		ld1.spriteName = "Hp";
		ld1.lableText = Localization.instance.Get("INFO_HP");
		// Buffed maximum HP. Each HP row splits it into the level's base Hitpoints and the bonus
		// above that.
		float maxHp = building.BuffedHpMax;
		// Every tower type derives from BuildingTower1, so each reports its live buffed Dps here;
		// the bonus below is that minus the level's Dps.
		float maxDps = 0;
		// maxDps stays 0 unless the building is a BuildingTower1 or derives from it. Only the
		// tower cases read it.
		if(building is BuildingTower1)
		{
			var typedBuilding = building as BuildingTower1;
			maxDps = typedBuilding.Dps;
		}

		// Each case reads `prop` from the property data of the building's current level. Some
		// cases also read the data at LevelMax.
		switch((BuildingType) building.BuildingType)
		{
			case BuildingType.Main:
            {
                var typedBuilding = building as BuildingMain;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
                // Worked example: BuffedHpMax 1200 and level Hitpoints 1000 give plusValue 200.
                // With Hp 1100, curValue is 900, so the current part shown excludes the bonus.
                ld1.maxValue = maxHp;
                ld1.plusValue = maxHp - prop.Hitpoints;
                ld1.curValue = typedBuilding.Hp - ld1.plusValue;
                // The MaxCurrent suffix is set only when there is a bonus. With no bonus,
                // textSuffix keeps whatever value ItemProcessBarData starts with.
                if(ld1.plusValue > 0)
                {
                    ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
                }
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "StoreGoldIcon";
				ld2.lableText = Localization.instance.Get("INFO_GOLD_STORAGE");
				ld2.maxValue = prop.GoldCapacity;
				// If Gold holds a fraction, Convert.ToInt32 rounds to the nearest integer, with
				// ties going to the even number: 10.5 gives 10 and 10.6 gives 11. The (int) casts
				// in GoldStorage and ManaSource truncate instead, so 10.6 gives 10.
				ld2.curValue = Convert.ToInt32(typedBuilding.Gold);
				data.Add(ld2);
				var ld3 = new ItemProcessBarData();
				ld3.spriteName = "StoreEnergyIcon";
				ld3.lableText = Localization.instance.Get("INFO_ENERGY_STORAGE");
				ld3.maxValue = prop.ManaCapacity;
				ld3.curValue = Convert.ToInt32(typedBuilding.Mana);
				data.Add(ld3);
				break;
            }
			case BuildingType.ResearchCenter:
            {
                // ResearchCenter, Shrine and WorkerShack show only the HP row.
                var typedBuilding = building as BuildingResearchCenter;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
                if(ld1.plusValue > 0)
                {
                    ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
                }
				data.Add(ld1);
				break;
            }
			case BuildingType.AllianceCenter:
			{
				var typedBuilding = building as BuildingAllianceCenter;
				var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "TroopCapacityIcon";
				ld2.lableText = Localization.instance.Get("INFO_TROOP_CAPACITY_TOTAL");
				ld2.maxValue = prop.TroopCapacity;
				// The current value comes from the player's clan manager rather than from the
				// building. OnMsg rebuilds the rows on a clan troop refresh to keep it current.
				ld2.curValue = Level.Instance.PlayerRole.ClanManager.CurrentDonateCount;
				data.Add(ld2);
				break;
			}
			case BuildingType.GoldMine:
            {
                var typedBuilding = building as BuildingGoldMine;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "StoreGoldIcon";
				ld2.lableText = Localization.instance.Get("INFO_GOLD_STORAGE");
				ld2.maxValue = prop.GoldCapacity;
				ld2.curValue = Convert.ToInt32(typedBuilding.Gold);
				data.Add(ld2);
				var ld3 = new ItemProcessBarData();
				ld3.spriteName = "Gold";
				ld3.lableText = Localization.instance.Get("INFO_GOLD_SPEED");
				// With no GoldProduceEnhance buff, the bonus stays 0. Example: ResourcePerHour
				// 1000 and a total effect of 250.7 give plus 250, because FloorToInt rounds down.
				var buff = GameBuffManager.Instance.GetBuff(BufType.GoldProduceEnhance);
				int plus = 0;
				if (buff != null)
				{
					plus = Mathf.FloorToInt(buff.GetTotalEffectValue(prop.ResourcePerHour));
				}
				// Current and max are both the base hourly rate, so the bar is full and the buff
				// appears only as plusValue.
				ld3.maxValue = prop.ResourcePerHour;
				ld3.curValue = ld3.maxValue;
				ld3.plusValue = plus;
				ld3.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld3);
				break;
            }
			case BuildingType.ManaSource:
            {
                var typedBuilding = building as BuildingManaSource;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "StoreEnergyIcon";
				ld2.lableText = Localization.instance.Get("INFO_ENERGY_STORAGE");
				ld2.maxValue = prop.ManaCapacity;
				// The (int) cast truncates toward zero, so 99.9 mana shows as 99.
				ld2.curValue = (int) typedBuilding.Mana;
				data.Add(ld2);
				var ld3 = new ItemProcessBarData();
				ld3.spriteName = "Energy";
				ld3.lableText = Localization.instance.Get("INFO_ENERGY_SPEED");
				// Same calculation as the gold mine, using the mana production buff and the
				// level's ResourcePerHour.
				var buff = GameBuffManager.Instance.GetBuff(BufType.ManaProduceEnhance);
				int plus = 0;
				if(buff != null)
				{
					plus = Mathf.FloorToInt(buff.GetTotalEffectValue(prop.ResourcePerHour));
				}
				ld3.maxValue = prop.ResourcePerHour;
				ld3.curValue = ld3.maxValue;
				ld3.plusValue = plus;
				ld3.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld3);
				break;
            }
			case BuildingType.GoldStorage:
            {
                var typedBuilding = building as BuildingGoldStorage;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "StoreGoldIcon";
				ld2.lableText = Localization.instance.Get("INFO_GOLD_STORAGE");
				ld2.maxValue = prop.GoldCapacity;
				// Stored gold out of the level's GoldCapacity.
				ld2.curValue = (int) typedBuilding.Gold;
				data.Add(ld2);
				break;
            }
			case BuildingType.ManaStorage:
            {
                var typedBuilding = building as BuildingManaStorage;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "StoreEnergyIcon";
				ld2.lableText = Localization.instance.Get("INFO_ENERGY_STORAGE");
				ld2.maxValue = prop.ManaCapacity;
				ld2.curValue = (int) typedBuilding.Mana;
				data.Add(ld2);
				break;
            }
			case BuildingType.Barracks:
            {
                var typedBuilding = building as BuildingBarracks;
                // The second row is the barracks' current queue length out of the level's
                // QueueLength.
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "TroopCapacityIcon";
				ld2.lableText = Localization.instance.Get("INFO_QUEUE_LENGTH");
				ld2.maxValue = prop.QueueLength;
				ld2.curValue = typedBuilding.LengthNow;
				data.Add(ld2);
				break;
            }
			case BuildingType.Camp:
            {
                var typedBuilding = building as BuildingCamp;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "TroopCapacityIcon";
				ld2.lableText = Localization.instance.Get("INFO_TROOP_CAPACITY");
				// Both values come from the defending role's camp manager, not from this camp.
				// prop is used only for its Hitpoints.
				ld2.maxValue = Level.Instance.DefendRole.CampManager.GetMaxHouseSpace();
				ld2.curValue = Level.Instance.DefendRole.CampManager.GetUsedHouseSpace();
				data.Add(ld2);
				break;
            }
			case BuildingType.Shrine:
            {
                var typedBuilding = building as BuildingShrine;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				break;
            }
			case BuildingType.Wall:
            {
                var typedBuilding = building as BuildingWall;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				// Wall and LuckyHouse use the level's Hitpoints as max and raw Hp as current. They
				// ignore maxHp and leave plusValue unset, so no bonus split is shown.
				ld1.maxValue = prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp;
				data.Add(ld1);
				break;
            }
			case BuildingType.Tower1:
            {
                var typedBuilding = building as BuildingTower1;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
                // propMax is the property data at LevelMax, so the DPS bar compares this level's
                // DPS with the highest level's. Example: level Dps 40, max-level Dps 100 and
                // buffed Dps 48 give curValue 40, maxValue 100 and plusValue 8.
                var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
                ld2.spriteName = "Dps";
                ld2.lableText = Localization.instance.Get("UNIT_DPS");
                ld2.maxValue = propMax.Dps;
                ld2.curValue = prop.Dps;
                // maxDps is the buffed Dps of every tower type, so this bonus is the buff's share.
                ld2.plusValue = maxDps - prop.Dps;
				// Tower2 through Tower7 repeat this HP and DPS layout, each casting to its own
				// class.
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
                data.Add(ld2);
                break;
            }
			case BuildingType.Tower2:
            {
                var typedBuilding = building as BuildingTower2;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
                var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Dps";
				ld2.lableText = Localization.instance.Get("UNIT_DPS");
                ld2.maxValue = propMax.Dps;
                ld2.curValue = prop.Dps;
                // plusValue relies on maxDps, set above only when the building passes the
                // BuildingTower1 check.
                ld2.plusValue = maxDps - prop.Dps;
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld2);
				break;
            }
			case BuildingType.Tower3:
            {
                var typedBuilding = building as BuildingTower3;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
                var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Dps";
				ld2.lableText = Localization.instance.Get("UNIT_DPS");
                ld2.maxValue = propMax.Dps;
                ld2.curValue = prop.Dps;
                ld2.plusValue = maxDps - prop.Dps;
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld2);
				break;
            }
			case BuildingType.Tower4:
            {
                var typedBuilding = building as BuildingTower4;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
                var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Dps";
				ld2.lableText = Localization.instance.Get("UNIT_DPS");
                ld2.maxValue = propMax.Dps;
                ld2.curValue = prop.Dps;
                ld2.plusValue = maxDps - prop.Dps;
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld2);
				break;
			}
			case BuildingType.Tower5:
			{
				var typedBuilding = building as BuildingTower5;
				var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Dps";
				ld2.lableText = Localization.instance.Get("UNIT_DPS");
				ld2.maxValue = propMax.Dps;
				ld2.curValue = prop.Dps;
				ld2.plusValue = maxDps - prop.Dps;
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld2);
				break;
			}
			case BuildingType.Tower6:
			{
				var typedBuilding = building as BuildingTower6;
				var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Dps";
				ld2.lableText = Localization.instance.Get("UNIT_DPS");
				ld2.maxValue = propMax.Dps;
				ld2.curValue = prop.Dps;
				ld2.plusValue = maxDps - prop.Dps;
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld2);
				break;
			}
			case BuildingType.Tower7:
			{
				var typedBuilding = building as BuildingTower7;
				var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				var propMax = typedBuilding.GetPropertyData( typedBuilding.LevelMax );
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Dps";
				ld2.lableText = Localization.instance.Get("UNIT_DPS");
				ld2.maxValue = propMax.Dps;
				ld2.curValue = prop.Dps;
				ld2.plusValue = maxDps - prop.Dps;
				ld2.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld2);
				var ld3 = new ItemProcessBarData();
				ld3.spriteName = "CD";
				ld3.lableText = Localization.instance.Get("FROZEN_TIME");
				// Tower7 adds a third row comparing PauseTime at the current level with PauseTime
				// at LevelMax, with no bonus.
				ld3.maxValue = propMax.PauseTime;
				ld3.curValue = prop.PauseTime;
				ld3.textSuffix = ItemProgressBar.TextSuffixFormat.CurrentMaxCalcOnly;
				data.Add(ld3);
				break;
			}
			case BuildingType.Trap:
            {
                var typedBuilding = building as BuildingTrap;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				// ld1 becomes a damage row. The Current suffix is used and maxValue and plusValue
				// are left unset, so only the level's Damage is meaningful.
				ld1.spriteName = "Dps";
				ld1.lableText = Localization.instance.Get("UNIT_DPS");
				ld1.textSuffix = ItemProgressBar.TextSuffixFormat.Current;
                ld1.curValue = prop.Damage;
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Refill";
				ld2.lableText = Localization.instance.Get("INFO_REFILL");
				// Remaining trap charges out of MaxFillCount, read from the building rather than
				// from level data.
				ld2.maxValue = typedBuilding.MaxFillCount;
				ld2.curValue = typedBuilding.TrapLeftCount;
				data.Add(ld2);
				break;
            }
			case BuildingType.HeavyTrap:
            {
                // HeavyTrap and FrostTrap use the same damage and refill rows as Trap.
                var typedBuilding = building as BuildingHeavyTrap;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.spriteName = "Dps";
				ld1.lableText = Localization.instance.Get("UNIT_DPS");
				ld1.textSuffix = ItemProgressBar.TextSuffixFormat.Current;
                ld1.curValue = prop.Damage;
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Refill";
				ld2.lableText = Localization.instance.Get("INFO_REFILL");
				ld2.maxValue = typedBuilding.MaxFillCount;
				ld2.curValue = typedBuilding.TrapLeftCount;
				data.Add(ld2);
				break;
            }
			case BuildingType.FogTrap:
            {
                // FogTrap reads no property data and never adds ld1, so its list holds only the
                // refill row.
                var typedBuilding = building as BuildingFogTrap;
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Refill";
				ld2.lableText = Localization.instance.Get("INFO_REFILL");
				ld2.maxValue = typedBuilding.MaxFillCount;
				ld2.curValue = typedBuilding.TrapLeftCount;
				data.Add(ld2);
				break;
            }
			case BuildingType.FrostTrap:
            {
                var typedBuilding = building as BuildingFrostTrap;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.spriteName = "Dps";
				ld1.lableText = Localization.instance.Get("UNIT_DPS");
				ld1.textSuffix = ItemProgressBar.TextSuffixFormat.Current;
                ld1.curValue = prop.Damage;
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "Refill";
				ld2.lableText = Localization.instance.Get("INFO_REFILL");
				ld2.maxValue = typedBuilding.MaxFillCount;
				ld2.curValue = typedBuilding.TrapLeftCount;
				data.Add(ld2);
				break;
            }
			case BuildingType.WorkerShack:
            {
                var typedBuilding = building as BuildingWorkerShack;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				break;
            }
			case BuildingType.Arena:
            {
                var typedBuilding = building as BuildingArena;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = maxHp;
				ld1.plusValue = maxHp - prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp - ld1.plusValue;
				if(ld1.plusValue > 0)
				{
					ld1.textSuffix = ItemProgressBar.TextSuffixFormat.MaxCurrent;
				}
				data.Add(ld1);
				var ld2 = new ItemProcessBarData();
				ld2.spriteName = "BattleSoul";
				ld2.lableText = Localization.instance.Get("INFO_SOUL_STORAGE");
				// Soul amount and capacity are read from the building, not from level property
				// data.
				ld2.maxValue = typedBuilding.SoulCapacity;
				ld2.curValue = typedBuilding.Soul;
				data.Add(ld2);
				break;
			}
			case BuildingType.LuckyHouse:
            {
                var typedBuilding = building as BuildingLuckyHouse;
                var prop = typedBuilding.GetPropertyData(typedBuilding.BuildingLevel);
				ld1.maxValue = prop.Hitpoints;
				ld1.curValue = typedBuilding.Hp;
				data.Add(ld1);
				break;
            }
			default:
            {
                // Thrown for any BuildingType not listed above, before the list is handed on, so
                // the displayed rows stay as they were.
                throw new ArgumentOutOfRangeException();
            }
        }

        // Hands the finished rows, in order, to the base class overload.
        RefreshItemsByData(data, false);
    }

	/// <summary>
	/// Pairs data[i] with _buttons[i] by index, so _buttons needs at least data.Count entries or
	/// the lookup goes out of range. Rows that are not ItemProcessBarData, and buttons that are not
	/// ItemProgressBar, are skipped, leaving that button as it was.
	/// </summary>
	protected override void FillDataByItemData(List<ItemDataBase> data)
	{
		for(int i=0; i<data.Count; ++i)
		{
			var itemData = data[i] as ItemProcessBarData;
			if(itemData == null)
			{
				continue;
			}
			var item = _buttons[i] as ItemProgressBar;
			if(item == null)
			{
				continue;
			}	
			// Each filled button is activated before FillData2 writes the row's label, sprite,
			// values and suffix with the Common progress type.
			item.Active();
			item.FillData2(itemData.lableText, itemData.spriteName, itemData.maxValue, itemData.curValue, itemData.plusValue, ItemProgressBar.ProgressType.Common, itemData.textSuffix);
		}
	}

	/// <summary>
	/// Runs every frame. For resource buildings it rebuilds the whole list each time, so stored
	/// gold, mana and similar amounts stay current while the panel is shown.
	/// </summary>
	void Update()
	{
		if(IsActive() && _building != null)
		{
			if(_building is BuildingResourceBase)
			{
				RefreshItemsByData(_building);
			}
		}
	}
}
