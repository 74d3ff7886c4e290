/*
 * Models the main building, which stores gold and mana and sets how many of each other building
 * type may be built at a level. Gold and mana are held as BufferBite byte arrays. Each change made
 * through AddGold, CostGold, AddMana or CostMana is copied into the matching resource-producing
 * record of the current map data. Upgrading reloads the storage capacities and registers the
 * building as the role's main storage, and building it registers it as the role's BuildingMain. In
 * PVP, InitLoot sets how much can be looted, and TakeDamage then pays loot out in steps as damage
 * accumulates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;

	public class BuildingMain : BuildingBase
	{
		private byte[] _goldbytes;
		private byte[] _manabytes;

		public BuildingMain(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
			: base(role, tilemap, pos, buildingType, buildSize, blockSize)
		{
		}

		/// <summary>
		/// Gold is held only as a BufferBite byte array; a building whose gold was never set reads
		/// as 0.
		/// </summary>
		private float _gold	{		get{			return _goldbytes ==null? 0 : BufferBite.DebiteFloat(_goldbytes);		}		set{			_goldbytes = BufferBite.Bite(value);		}		}
		private float _mana	{		get{			float val = _manabytes ==null? 0 : BufferBite.DebiteFloat(_manabytes); 			return val;					}		set{			_manabytes = BufferBite.Bite(value);		}		}
		private int _goldCapacity;
		private int _manaCapacity;
		
		#region declaration
		
		/// <summary>
		/// The main building's requirement is simply its own level.
		/// </summary>
		public override int UpgradeRequireMainLevel
		{
			get
			{
				return BuildingLevel;
			}
		}
		
		public override int LevelMax
		{
	        get
			{
				return CharacterDefineData.Instance.Manager.MainBuildingPropertyData.MainBuildingPropertyList.Count;
			}
		}
		
		
		protected override int GetHpMax
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.MainBuildingPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints;
			}
		}
		
		
		public override int UpgradingCostGold
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.MainBuildingPropertyData.GetPropertyByKeyName(BuildingLevel+1).UpgradingCostGold;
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
				return (int)CharacterDefineData.Instance.Manager.MainBuildingPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
			}
		}

        public MainBuildingProperty GetPropertyData(int level)
        {
            return CharacterDefineData.Instance.Manager.MainBuildingPropertyData.GetPropertyByKeyName(level);
        }

        public override int EXP
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.MainBuildingPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp;
			}
		}
		public MainBuildingSizeProperty GetSizePropertyData(int level)
		{
			return CharacterDefineData.Instance.Manager.MainBuildingSizePropertyData.GetPropertyByKeyName(level);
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
		
		public int GoldCapacity
		{
			get
			{
				return _goldCapacity;
			}

		}
		
		public int ManaCapacity
		{
			get
			{
				return _manaCapacity;
			}
		}
		public float Gold
		{
			get
			{
				return _gold;
			}
		}

        /// <summary>
        /// Linear search of the map's resource-producing records by Uid. Only the first match is
        /// updated, and if no record has this id nothing is written or added.
        /// </summary>
        private void SyncGold2MapData()
        {
            for (int i = 0; i < RecordManager.Instance().CurrentMapData.resourceProducingRecords.Count; i++)
            {
                if (RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Uid == this.id)
                {
                    RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Gold = this._gold;
                    break; 
                }
            }
        }

        private void SyncEnergy2MapData()
        {
            for (int i = 0; i < RecordManager.Instance().CurrentMapData.resourceProducingRecords.Count; i++)
            {
                if (RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Uid == this.id)
                {
                    RecordManager.Instance().CurrentMapData.resourceProducingRecords[i].Energy = this._mana;
                    break;
                }
            }
        }

        public void AddGold(float gold)
        {
            _gold += gold;
            SyncGold2MapData();
        }
		/// <summary>
		/// Clamps at zero, so taking 50 from a stock of 30 leaves 0; AddGold has no upper clamp
		/// against GoldCapacity.
		/// </summary>
		public void CostGold(float gold)
		{
			_gold -= gold;
			_gold = Math.Max(0,_gold);
            SyncGold2MapData();
		}
		
		public float Mana
		{
			get
			{
				return _mana;
			}
		}

		
		public void AddMana(float mana)
		{
			_mana += mana;
            SyncEnergy2MapData();
		}
		
		public void CostMana(float mana)
		{
			_mana -= mana;
			_mana = Math.Max(0,_mana);
            SyncEnergy2MapData();
		}
		#endregion
		
		/// <summary>
		/// Fills the two lists as parallel arrays: limitNums[i] is the count allowed for
		/// buildingTypes[i] at the given level. Both lists are cleared first, the main type is
		/// skipped, and types with a limit of 0 or less are left out.
		/// </summary>
		public void GetBuildingLimitNums(int level, List<BuildingType> buildingTypes, List<int> limitNums)
		{
			buildingTypes.Clear();
			limitNums.Clear();
			foreach(BuildingType buildingType in Enum.GetValues(typeof(BuildingType)))
			{
				if (buildingType == AutoGenerate.Type.BuildingType.Main)
					continue;
				int limitNum = BuildingFactory.LimitNum((int)buildingType, level);
				if (limitNum > 0)
				{
					buildingTypes.Add(buildingType);
					limitNums.Add(limitNum);
				}
			}
		}
		
		
		/// <summary>
		/// The base record is read first. Only a RecordResourceProducingMacro then restores gold
		/// and mana (stored as Energy); any other record type leaves the current stock unchanged.
		/// </summary>
		public override void ReadFuncRecord(AbstractMacro recordBase)
		{
			base.ReadFuncRecord(recordBase);
			
			RecordResourceProducingMacro record = recordBase as RecordResourceProducingMacro;
			if(record==null)
			{
				return;
			}			
			_gold = record.Gold;
			_mana = record.Energy;

		}
		


		/// <summary>
		/// Must run before PVP damage, because TakeDamage reads these values. The ceilings are
		/// computed from the stock truncated to whole units, the available amounts start at those
		/// ceilings, and the damage counter restarts at zero.
		/// </summary>
		public override void InitLoot(int baseDiffLv)
		{
			_avaiableLootGoldCeiling = GameFuncTools.GetLootResource((BuildingType)this.BuildingType, (int)_gold, baseDiffLv);
			_avaiableLootManaCeiling = GameFuncTools.GetLootResource((BuildingType)this.BuildingType, (int)_mana, baseDiffLv);
			_avaiableLootGold = _avaiableLootGoldCeiling;
			_avaiableLootMana = _avaiableLootManaCeiling;
			_accumulateDamage = 0;
			
			DebugLog.LogWarning(BuildingName + ", gold " + (int)_gold + ", diff base " + baseDiffLv + ", LootGoldCeiling "+_avaiableLootGoldCeiling);
			DebugLog.LogWarning(BuildingName + ", mana " + (int)_mana + ", diff base " + baseDiffLv + ", LootManaCeiling "+_avaiableLootManaCeiling);
			
			base.InitLoot(baseDiffLv);
		}

		
		public override void BuildImmediate(RecordBuildingInfoMacro record, bool editor)
		{
			base.BuildImmediate(record, editor);
			// Registers this building as the role's main building whether it is placed instantly
			// from a record or built normally.
			_role.BuildingMain = this;
		}
		
		public override void Build()
		{
			base.Build();
			_role.BuildingMain = this;
		}

		/// <summary>
		/// In PVP, loot is paid each time the accumulated damage reaches 1% of the floored buffed
		/// max HP, or once HP has dropped to zero. With HPMax 1000, accumulated damage 50 and a
		/// gold ceiling of 2000, the rate is 0.05 and the gold loot is 100, capped at what is still
		/// available. At zero HP the whole remaining amount is taken, and the loot leaves the stock
		/// and is credited to the role's ResourceManager.
		/// </summary>
		public override float TakeDamage(float damage, Unit source, bool bIsSkillDamage = false)
		{
			damage = base.TakeDamage(damage, source, bIsSkillDamage: bIsSkillDamage);
			if (damage > 0 && LevelStageConfig.Pvp)
			{
				int HPMax = Mathf.FloorToInt(BuffedHpMax); // Total HP
				float DamageRate = _accumulateDamage / HPMax; // Damage Taken Percentage
				
				float LootGoldRecord = 0;
				float LootManaRecord = 0;
				
				if (DamageRate >= 0.01f || Hp <= 0)
				{
					int FlyTextFlag = 0;
					if (_avaiableLootGold > 0)
					{
						LootGoldRecord = (int)(DamageRate * _avaiableLootGoldCeiling);
						if (Hp <= 0)
							LootGoldRecord = Mathf.CeilToInt(_avaiableLootGold);
						if (LootGoldRecord > _avaiableLootGold)
							LootGoldRecord = (int)_avaiableLootGold;
						
						_gold -= LootGoldRecord;
						_avaiableLootGold -= LootGoldRecord;
						_role.ResourceManager.AddLootGold(LootGoldRecord);
						if (LootGoldRecord > 0)
							FlyTextFlag = 1;
					}
					if (_avaiableLootMana > 0)
					{
						LootManaRecord = (int)(DamageRate * _avaiableLootManaCeiling);
						if (Hp <= 0)
							LootManaRecord = Mathf.CeilToInt(_avaiableLootMana);
						if (LootManaRecord > _avaiableLootMana)
							LootManaRecord = (int)_avaiableLootMana;

						_mana -= LootManaRecord;
						_avaiableLootMana -= LootManaRecord;
						_role.ResourceManager.AddLootMana(LootManaRecord);
						if (LootManaRecord > 0)
						{
							if (FlyTextFlag == 1)
								FlyTextFlag = 3;
							else
								FlyTextFlag = 2;
						}
					}


					// The flag is 1 for gold only, 2 for mana only and 3 for both, which selects
					// the loot effect to play.
					if (FlyTextFlag == 1)
						PlayLootEffect(LootEffect.gold);
					else if (FlyTextFlag == 2)
						PlayLootEffect(LootEffect.mana);
					else if (FlyTextFlag == 3)
						PlayLootEffect(LootEffect.both);
					
					// Only one resource's share comes back off the damage counter: gold if it
					// looted strictly more than mana, otherwise mana. In the example, 100 of a
					// 2000 ceiling removes 100 / 2000 * 1000 = 50, returning the counter to 0, so
					// the next payout needs another 1% of HP.
					if (LootGoldRecord > LootManaRecord && LootGoldRecord > 0)
					{
						_accumulateDamage -= LootGoldRecord / _avaiableLootGoldCeiling * HPMax;
					}
					else if (LootManaRecord > 0)
					{
						_accumulateDamage -= LootManaRecord / _avaiableLootManaCeiling * HPMax;
					}
				}
			}
			
			return damage;
		}
		/// <summary>
		/// The base upgrade runs first and the row is then read for BuildingLevel, so the
		/// capacities match the level just reached.
		/// </summary>
		protected override void UpgradeLevel(int nextLevel)
		{
			base.UpgradeLevel(nextLevel);
			_role.ResourceManager.SetMainStorage(this);
			MainBuildingProperty property = GetPropertyData(BuildingLevel);

			_goldCapacity = property.GoldCapacity;
			_manaCapacity = property.ManaCapacity;
		}

		public override UnityEngine.Vector3 GetDoorPositon()
		{
			return Position;
		}
	}
