/*
 * Produces mana over time. UpgradeLevel loads the per-second rate and capacity for the new level,
 * and CheckTime, run from StartWork and every SubUpdate, turns the time since _lastCheckTime into
 * whole seconds of production, capped at that capacity. The amount and last check time are written
 * to the current map data's resource-producing records, and ReadFuncRecord restores both, so time
 * spent away is credited on the next check. Collecting moves the accumulation into the role's
 * ResourceManager, and in PVP damage turns part of it into loot. A comparer at the end orders mana
 * storages by free space.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Message;
using AutoGenerate.Type;
using AutoGenerate.Data;


	public class BuildingManaSource : BuildingResourceBase
	{
		private byte[] _resourcePerSecByte;
		private byte[] _accumulationManaBytes;
		private int _maximumCapacity;
		
		public BuildingManaSource(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
			: base(role, tilemap, pos, buildingType, buildSize, blockSize)
		{
			_accumulationMana = 0;
		}

		/// <summary>
		/// Rate and accumulation are held only as BufferBite byte arrays, which are created on
		/// first read if never set.
		/// </summary>
		private float _resourcePerSec	{		get{			if ( _resourcePerSecByte ==null)				_resourcePerSecByte= BufferBite.Bite((long)0);			return BufferBite.DebiteFloat(_resourcePerSecByte); 					}		set{			_resourcePerSecByte = BufferBite.Bite(value);		}		}
		protected float _accumulationMana	{		get{			if ( _accumulationManaBytes ==null)				_accumulationManaBytes= BufferBite.Bite((long)0);			return BufferBite.DebiteFloat(_accumulationManaBytes); 					}		set{			_accumulationManaBytes = BufferBite.Bite(value);		}		}



		public override int UpgradeRequireMainLevel
		{
	        get
			{
				return CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(BuildingLevel+1).MainBuildingLv;
			}
		}
		
		
		public override int LevelMax
		{
			get
			{
				return CharacterDefineData.Instance.Manager.ManaSourcePropertyData.ManaSourcePropertyList.Count;
			}
		}
		
		
		protected override int GetHpMax
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints;
			}
		}
		
		
		public override int UpgradingCostGold
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(BuildingLevel+1).UpgradingCostGold;
			}
		}
		
		
		public override int UpgradingCostMana
		{
			get
			{
				return 0;
			}
		}
		
		public override int UpgradingTime
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
			}
		}

        public ManaSourceProperty GetPropertyData(int level)
        {
            return CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(level);
        }

        public override int EXP
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.ManaSourcePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp;
			}
		}

        public ManaSourceSizeProperty GetSizePropertyData(int level)
        {
            return CharacterDefineData.Instance.Manager.ManaSourceSizePropertyData.GetPropertyByKeyName(level);
        }

        public override float ScaleX
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ScaleX;
			}
		}
		
		public override float ScaleY
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ScaleY;
			}
		}
		
		public override float ShadowScaleX
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleX;
			}
		}
		
		public override float ShadowScaleY
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ShadowScaleY;
			}
		}
		
		public override float ShadowPosX
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosX;
			}
		}
		
		public override float ShadowPosY
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosY;
			}
		}
		
		public override float ShadowPosZ
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).ShadowPosZ;
			}
		}
		

		public override float PosX
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).PosX;
			}
		}
		
		public override float PosY
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).PosY;
			}
		}
		
		public override float PosZ
		{
			get
			{
				return GetSizePropertyData(BuildingLevelNoneZero).PosZ;
			}
		}
		
		public override GameBuff GetBuff()
		{
			return GameBuffManager.Instance.GetBuff(BufType.ManaProduceEnhance);
		}
		
		public override string GetBuffSpeedDescription()
		{
			return Localization.instance.Get("PRODUCE_SPEED");
		}

		public int Resource
		{
			get
			{
				return (int)_accumulationMana;
			}
		}

		/// <summary>
		/// Tint of the floating text shown when mana is collected.
		/// </summary>
		private static readonly Color collectionColor = new Color(0, 0.87058824f, 1);
		protected override void ShowCollect()
		{
			base.ShowCollect();
			_btnCollect.background.spriteName = "Energy";
		}
		
		/// <summary>
		/// The collect button appears only above 5% of capacity, for example above 50 when capacity
		/// is 1000.
		/// </summary>
		protected override bool CanShowCollect()
		{
			return _accumulationMana > _maximumCapacity*0.05f;
		}
		
		/// <summary>
		/// True only when the role's free mana storage strictly exceeds the current accumulation.
		/// </summary>
		protected override bool CanCollectAll()
		{
			return _role.ResourceManager.FreeManaStorage() - _accumulationMana > 0;
		}
		
		protected override bool IsFull()
		{
			return _accumulationMana >= _maximumCapacity;
		}
		
		/// <summary>
		/// Writes only in normal battle mode and only for the player's own role. It updates the
		/// matching record's Energy and LastCheckedTime, and if no record has this id it appends a
		/// new one.
		/// </summary>
		protected override void SyncResource2MapData()
		{
			if (Level.Instance.gameScene.GameMode != BattleMode.BM_NORMAL || _role != Level.Instance.PlayerRole)
			{
				return;
			}

			bool exit = false;
			for (int i = 0; i < RecordManager.Instance().CurrentMapData.resourceProducingRecords.Count; i++)
			{
				if (RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Uid == this.id)
				{
					exit = true;
					RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Energy = this._accumulationMana;
					RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].LastCheckedTime = this._lastCheckTime;
					break; 
				}
			}
			if (!exit)
				RecordManager.Instance().CurrentMapData.resourceProducingRecords.Add(new RecordResourceProducingMacro(id, _lastCheckTime, 0, _accumulationMana));
		}
		
		/// <summary>
		/// The accumulation is first floored to whole units. Afterwards it equals the value AddMana
		/// returned, and the difference is the collected amount. With 120 accumulated and a return
		/// of 20, 20 stays and 100 is reported.
		/// </summary>
		protected override int CollectResource()
		{
			_accumulationMana = Mathf.FloorToInt(_accumulationMana);
			var failed = _accumulationMana - _role.ResourceManager.AddMana(_accumulationMana);
			_accumulationMana -= failed;
			var addedAmount = Mathf.FloorToInt(failed);
			if (failed > 0)
			{
				// Effect strength is 4 per 100 collected, clamped to 4..100, so 100 gives 4, 1000
				// gives 40 and 5000 gives 100.
				failed = failed / 100f * 4;
				if (failed<4) failed=4;
				if (failed>100) failed=100;
				
				PlayFx(BuildingFxState.Collect_energy, failed);
				AudioManager.Instance.PlayClip("sfx_collect_energy", AudioManager.AudioType.sfx);
				
				LeTextAnimatorManager.ThrowEffect("ui/TextEffect/TextEffectResCollection", addedAmount.ToString(), _topHintManager.TopPosition, collectionColor);
				MsgCenter.GUICenter.SendMsg(new MsgQuest(MsgQuestDefine.CollectMana, addedAmount));
			}
			
			// Runs on every collection, even when nothing was added. NeedPopup is cleared before
			// the native call, so the alert is sent once each time the flag is raised.
			EventState.Instance.SetSeleteBuildingManaMineGet = true;
			if (Level.SettingData.NeedPopup)
			{
				Level.SettingData.NeedPopup = false;
				NativeBridges.SendRateAlert(0, Level.SettingData.OnNeverShowPopupRateCallBack);
			}
			return addedAmount;
		}
		
		/// <summary>
		/// Clamps only the upper end at the current capacity, then saves the new total.
		/// </summary>
		public void AddMana(int mana)
		{
			_accumulationMana += mana;
			if (_accumulationMana > _maximumCapacity)
				_accumulationMana = _maximumCapacity;
			
			SyncResource2MapData();
		}
		
		public float Mana
		{
			get
			{
				return _accumulationMana;
			}
		}

		/// <summary>
		/// Restoring LastCheckedTime along with the amount lets the next CheckTime credit
		/// production for the time since that save.
		/// </summary>
		public override void ReadFuncRecord(AbstractMacro record)
		{
			base.ReadFuncRecord(record);
			
			RecordResourceProducingMacro recordInstance = record as RecordResourceProducingMacro;
			if(recordInstance==null)
			{
				return;
			}
			
			_accumulationMana = recordInstance.Energy;
			_lastCheckTime = recordInstance.LastCheckedTime;
		}

        public override void StartWork()
        {
            base.StartWork();
            CheckTime();
        }
		
		public override void InitLoot(int baseDiffLv)
		{
			// Only mana is lootable here, and the ceiling is based on the accumulation truncated
			// to whole units.
			_avaiableLootManaCeiling = GameFuncTools.GetLootResource((BuildingType)this.BuildingType, (int)_accumulationMana, baseDiffLv);
			_avaiableLootMana = _avaiableLootManaCeiling;
			_accumulateDamage = 0;
			
			DebugLog.LogWarning(BuildingName + ", mana " + (int)_accumulationMana + ", diff base " + baseDiffLv + ", LootManaCeiling "+_avaiableLootManaCeiling);
			
			base.InitLoot(baseDiffLv);
		}

		public float ResourcePerSec
		{
			get
			{
				return _resourcePerSec;
			}
		}

		public override float TakeDamage(float damage, Unit source, bool bIsSkillDamage = false)
		{
			damage = base.TakeDamage(damage, source, bIsSkillDamage: bIsSkillDamage);
			// The ceiling > 0 check also keeps the later division by the ceiling defined. Looting
			// follows the main building: each 1% of HP in accumulated damage takes that fraction
			// of the ceiling, zero HP takes all that remains, and the looted share is then taken
			// back off the counter.
			if (damage > 0 && _avaiableLootManaCeiling > 0 && _avaiableLootMana > 0 && LevelStageConfig.Pvp)
			{
				int HPMax = Mathf.FloorToInt(BuffedHpMax); // Total HP
				float DamageRate = _accumulateDamage / HPMax; // Damage Taken Percentage
				
				if (DamageRate >= 0.01f || Hp <= 0) 
				{				
					float LootManaRecord = (int)(DamageRate * _avaiableLootManaCeiling);
					if (Hp <= 0)
						LootManaRecord = Mathf.CeilToInt(_avaiableLootMana);
					if (LootManaRecord > _avaiableLootMana)
						LootManaRecord = (int)_avaiableLootMana;
					
					_accumulationMana -= LootManaRecord;
					_avaiableLootMana -= LootManaRecord;
					_role.ResourceManager.AddLootMana(LootManaRecord);

					if (LootManaRecord > 0)
					PlayLootEffect(LootEffect.mana);

					_accumulateDamage -= LootManaRecord / _avaiableLootManaCeiling * HPMax;

				}
			}
			
			return damage;
		}
		/// <summary>
		/// After the base upgrade, the hourly rate becomes a per-second rate (1800 per hour gives
		/// 0.5 per second) and the capacity is reloaded. A working building saves its data right
		/// away.
		/// </summary>
		protected override void UpgradeLevel(int nextLevel)
		{
			base.UpgradeLevel(nextLevel);
			_role.ResourceManager.AddManaSource(this);
			var prop = GetPropertyData(BuildingLevel);
			_resourcePerSec = prop.ResourcePerHour;
			_resourcePerSec /= 3600.0f;
			_maximumCapacity = prop.ManaCapacity;
			
			MsgCenter.GUICenter.SendMsg(new MsgUI(MsgUIDefine.onChangeResourceInfo));
			if (IsWorking())
			{
				SyncResource2MapData();
			}
		}

		protected override void SubUpdate()
		{
			base.SubUpdate();
			
			CheckTime();
		}

		/// <summary>
		/// While upgrading, or when the clock has not moved past _lastCheckTime, the check time is
		/// just reset to now, so that span produces nothing.
		/// </summary>
		private void CheckTime()
		{
			long nowTime = TimerManager.GetMillisecondFromNow();
            if( IsUpgrading() || nowTime <= _lastCheckTime)
            {
                _lastCheckTime = nowTime;
                return;
            }

			// Elapsed milliseconds become whole seconds, floored; when GetBuff returns a buff, the
			// buff computes the effective time from _lastCheckTime instead. At 1 per second, 2700
			// ms credits 2 and moves the check time to now, dropping the extra 700 ms. A gap of
			// 900 ms credits nothing and keeps the old check time, so it keeps counting.
			long amplitude = nowTime - _lastCheckTime;
			if (amplitude > 0)
			{
                GameBuff buff = GetBuff();
                if (buff != null)
                {
                    amplitude = Convert.ToInt64(Math.Floor(buff.GetTimeEffectResult(1.0f, _lastCheckTime, 0) / 1000d));
                }
                else
                {
                    amplitude = Convert.ToInt64(Math.Floor(amplitude / 1000d));
                }

				if( amplitude > 0)
				{
					_accumulationMana += _resourcePerSec*amplitude;
					_accumulationMana =  Mathf.Clamp(_accumulationMana,0,_maximumCapacity);
					_lastCheckTime = nowTime;
					
					SyncResource2MapData();
				}
			}
		}

		/// <summary>
		/// Moving the check time to the pause's end keeps the paused span from being credited.
		/// </summary>
		protected override void OnPauseProcess(long endTime)
		{
			base.OnPauseProcess(endTime);
			_lastCheckTime = endTime;
		}
	}
	
	
	
	/// <summary>
	/// Sorts storages by free space, largest first: a positive result when y has more room places x
	/// after y. The float difference is truncated to int, so gaps under one unit compare as equal.
	/// </summary>
	internal class BuildingManaStorageFreeComparison : IComparer<BuildingManaStorage>
	{
		public int Compare(BuildingManaStorage x, BuildingManaStorage y)
		{
			var fx = x.ManaCapacity - x.Mana;
			var fy = y.ManaCapacity - y.Mana;
			return (int)(fy-fx);
		}
	}
