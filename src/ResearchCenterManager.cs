/*
 * Tracks each troop type's research level for one Role, and the per-level stats that go with it.
 * The constructor builds one TroopData per troop type in the troop settings list, skipping Worker,
 * and fills each at level 1 from that troop's property table through FillTroopData. Upgrades
 * change an entry's Level and then refill all its stats from the table row for the new level.
 * WriteFuncRecord and ReadFuncRecord copy the research center's timer fields and every troop level
 * to and from a RecordTroopTechnologyMacro. Reading can also advance a research that is still
 * running, through TimeCheck. GetMaxLevel reads each troop's level cap as the row count of its
 * property table.
 */
using System;
using System.Collections.Generic;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;

/// <summary>
/// Snapshot of one troop at one level. Apart from TroopType, every field is copied from the
/// property table by FillTroopData. Dps is derived rather than stored in the table.
/// </summary>
public class TroopData
{
	public int TroopType;
    public int Level;
    public int ResearchCost;
    public int ResearchTime;
    public int TrainingCost;
    public int LabLevelRequried;
	public int Hp;
	public int Dps;
}

public class ResearchCenterManager
{
    private readonly Role _role;

	/// <summary>
	/// Cached troop entries, one per troop type. GetTroopDatas returns this same list, so changes
	/// made through it change the cache.
	/// </summary>
	private readonly List<TroopData> _troopDatas = new List<TroopData>();

    public ResearchCenterManager(Role role)
    {
        _role = role;

		// init
		if(_troopDatas.Count == 0)
		{
			var list = CharacterDefineData.Instance.Manager.AllTroopSettingsPropertyData.AllTroopSettingsPropertyList;
			foreach(var p in list)
			{
				// Worker has no case in FillTroopData, which would throw for it, so it gets no
				// entry.
				if(p.TroopName == TroopName.Worker)
				{
					continue;
				}
				var tmp = new TroopData();
				tmp.TroopType = (int)p.TroopName;
				tmp.Level = 1;
				// Every troop starts at level 1; saved levels replace this later through
				// ReadFuncRecord.
				FillTroopData(p.TroopName, 1, tmp);
				_troopDatas.Add(tmp);
			}
		}
    }
    /// <summary>
    /// A null record is ignored. The three research timer fields are copied only when the role has
    /// a research center, but the troop level list is written either way.
    /// </summary>
    public void WriteFuncRecord(RecordTroopTechnologyMacro record)
    {
        if (record != null)
        {
            if (_role.ResearchCenter != null)
            {
                record.UpgradingTroopType = _role.ResearchCenter.upgradingTroopType;
                record.LeftTime = _role.ResearchCenter.leftTime;
                record.LastCheckedTime = _role.ResearchCenter.lastCheckedTime;
            }
			var datas = _role.ResearchCenterManager.GetTroopDatas();
			// The list is rebuilt at the current troop count, so the record always matches the
			// cache in size and order.
			record.TroopInfoList = new RecordTroopInfoMacro[datas.Count];
			for(int i = 0; i < datas.Count; ++i)
			{
				// Troop type and level are narrowed to bytes for the record. The type is passed
				// twice, once widened back to int.
				var tmp = new RecordTroopInfoMacro((int)(byte)datas[i].TroopType, (byte)datas[i].TroopType, (byte)datas[i].Level);
				record.TroopInfoList[i] = tmp;
			}
        }
    }

    /// <summary>
    /// Restores what WriteFuncRecord saved.
    /// </summary>
    public void ReadFuncRecord(RecordTroopTechnologyMacro record)
    {
        if (record != null)
        {
            if (_role.ResearchCenter != null)
            {
                _role.ResearchCenter.upgradingTroopType = record.UpgradingTroopType;
                _role.ResearchCenter.leftTime = record.LeftTime;
                _role.ResearchCenter.lastCheckedTime = record.LastCheckedTime;
            }
			if(record.TroopInfoList != null)
			{
				foreach(var info in record.TroopInfoList)
				{
					// Each saved level is set directly through the two-argument UpgradeTroop,
					// which plays no sound and logs no event. A troop type with no cached entry is
					// skipped.
					_role.ResearchCenterManager.UpgradeTroop((int)info.TroopType, (int)info.TroopLevel);
				}
			}
        }
        // This runs even when record is null. If a research is in progress and the current time
        // has passed lastCheckedTime, TimeCheck brings its timer up to date.
        if (_role.ResearchCenter != null && _role.ResearchCenter.upgradingTroopType > 0)
        {
            Int64 now = TimerManager.GetSecondFromTodayDateTime();
            if (now > _role.ResearchCenter.lastCheckedTime)
            {
                _role.ResearchCenter.TimeCheck(now);
            }
        }
    }

	/// <summary>
	/// Raises a troop's level by one, plays the completion sound and refills its stats for the new
	/// level. Only the first matching entry changes, and a type with no entry does nothing.
	/// </summary>
	public void UpgradeTroop(int troopType)
	{
		for(int i=0; i<_troopDatas.Count; ++i)
		{
			if(_troopDatas[i].TroopType == troopType)
			{
				_troopDatas[i].Level ++;
				AudioManager.Instance.PlayClip("sfx_troop_upgrade_complete", AudioManager.AudioType.sfx, false, false);
				FillTroopData((TroopName)troopType, _troopDatas[i].Level, _troopDatas[i]);
				{
					// The analytics event is sent only in building mode, and only when this
					// manager belongs to the local player's role.
					if (Level.Instance.gameScene.GameMode == SceneBase.GameModeType.Building && _role == Level.Instance.PlayerRole) {
						string event_id = string.Empty;
						switch ((TroopName)troopType) {
						case TroopName.Footman: event_id = UserLogEventDefine.FOOTMAN_UPGRADE; break;
						case TroopName.Sniper: event_id = UserLogEventDefine.SNIPER_UPGRADE; break;
						case TroopName.Greed: event_id = UserLogEventDefine.GREED_UPGRADE; break;
						case TroopName.Golem: event_id = UserLogEventDefine.GOLEM_UPGRADE; break;
						case TroopName.Bomb: event_id = UserLogEventDefine.BOMB_UPGRADE; break;
						case TroopName.Tank: event_id = UserLogEventDefine.TANK_UPGRADE; break;
						case TroopName.AirCraft: event_id = UserLogEventDefine.AIRCRAFT_UPGRADE; break;
						case TroopName.Dragon: event_id = UserLogEventDefine.DRAGON_UPGRADE; break;

						default: break;
						}
						NativeBridges.LogEventWithParam(event_id, "Lv", _troopDatas[i].Level.ToString());
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Sets an absolute level, used when restoring saved state; there is no sound or analytics
	/// event, unlike the one-step upgrade.
	/// </summary>
	public void UpgradeTroop(int troopType, int level)
	{
		for(int i=0; i<_troopDatas.Count; ++i)
		{
			if(_troopDatas[i].TroopType == troopType)
			{
				_troopDatas[i].Level = level;
				FillTroopData((TroopName)troopType, _troopDatas[i].Level, _troopDatas[i]);
				break;
			}
		}
	}

    public int GetMaxLevel(int troop) {
        return GetMaxLevel((TroopName)troop);
    }
    // 某兵种的最高等级
    public int GetMaxLevel(TroopName troop)
    {
        switch (troop)
        {
            case TroopName.Footman:
				return CharacterDefineData.Instance.Manager.TroopFootmanPropertyData.TroopFootmanPropertyList.Count;
            case TroopName.Sniper:
				return CharacterDefineData.Instance.Manager.TroopSniperPropertyData.TroopSniperPropertyList.Count;
            case TroopName.Greed:
				return CharacterDefineData.Instance.Manager.TroopGreedPropertyData.TroopGreedPropertyList.Count;
            case TroopName.Golem:
				return CharacterDefineData.Instance.Manager.TroopGolemPropertyData.TroopGolemPropertyList.Count;
            case TroopName.Bomb:
				return CharacterDefineData.Instance.Manager.TroopBombPropertyData.TroopBombPropertyList.Count;
            case TroopName.Tank:
				return CharacterDefineData.Instance.Manager.TroopTankPropertyData.TroopTankPropertyList.Count;
            case TroopName.AirCraft:
				return CharacterDefineData.Instance.Manager.TroopAircraftPropertyData.TroopAircraftPropertyList.Count;
            case TroopName.Dragon:
				return CharacterDefineData.Instance.Manager.TroopDragonPropertyData.TroopDragonPropertyList.Count;
            default:
                throw new ArgumentOutOfRangeException("troop");
        }
    }

	/// <summary>
	/// Builds a new TroopData for any level without touching the cache. TroopType is not set here,
	/// so it stays 0.
	/// </summary>
	public TroopData GetTroopData(int troop, int level)
	{
		var ret = new TroopData();
		FillTroopData((TroopName)troop, level, ret);
		return ret;
	}

	public List<TroopData> GetTroopDatas()
	{
		return _troopDatas;
	}

	/// <summary>
	/// Level is written before the table lookup, so it is already changed when an unknown troop
	/// type throws.
	/// </summary>
	public void FillTroopData(TroopName troop, int level, TroopData data)
	{
		data.Level = level;
        switch (troop)
        {
            case TroopName.Footman:
            {
				var troopProperty = CharacterDefineData.Instance.Manager.TroopFootmanPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				// Dps is truncated to an int. For example, 12.5 damage per attack at 1.5 attacks
				// per second gives 18.75, stored as 18.
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.Sniper:
            {
				var troopProperty = CharacterDefineData.Instance.Manager.TroopSniperPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.Greed:
            {
				var troopProperty = CharacterDefineData.Instance.Manager.TroopGreedPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.Golem:
            {
                var troopProperty = CharacterDefineData.Instance.Manager.TroopGolemPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.Bomb:
            {
                var troopProperty = CharacterDefineData.Instance.Manager.TroopBombPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.Tank:
            {
                var troopProperty = CharacterDefineData.Instance.Manager.TroopTankPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.AirCraft:
            {
                var troopProperty = CharacterDefineData.Instance.Manager.TroopAircraftPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            case TroopName.Dragon:
            {
                var troopProperty = CharacterDefineData.Instance.Manager.TroopDragonPropertyData.GetPropertyByKeyName(level);

                data.ResearchTime = troopProperty.ResearchTime;
                data.ResearchCost = troopProperty.ResearchCost;
                data.TrainingCost = troopProperty.TrainingCost;
                data.LabLevelRequried = troopProperty.LaboratoryLevelRequired;
				data.Hp = troopProperty.Life;
				data.Dps = (int)(troopProperty.DamagePerAttack * troopProperty.AttackPerSecond);
                break;
            }
            default:
				UnityEngine.Debug.Log("troop " + troop);
                throw new ArgumentOutOfRangeException();
        }
	}

	/// <summary>
	/// Returns the cached entry itself, so changes to it affect this manager. The result is null
	/// when no entry has that type.
	/// </summary>
	public TroopData GetTroopData(int troopType)
	{
		return _troopDatas.Find(delegate(TroopData tmp) {
			return tmp.TroopType == troopType;
		});
	}
}
