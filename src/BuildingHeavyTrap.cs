/*
 * Exposes a heavy trap's per-level stats by looking each value up in the HeavyTrapPropertyData
 * table, keyed by level. Upgrade requirements, gold cost and upgrade time read the row for
 * BuildingLevel + 1. Hit points and base damage read the row for BuildingLevelNoneZero. Range,
 * damage type, target type and refill values read the row for BuildingLevel. Layout scales and
 * offsets and the mana cost are fixed at zero instead of coming from a table, and the Get...
 * methods clamp an explicit level before their lookup.
 */
using System;
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;
using Message;

	internal class BuildingHeavyTrap : BuildingTrap
	{
		public BuildingHeavyTrap(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
			: base(role, tilemap, pos, buildingType, buildSize, blockSize)
		{

		}


        /// <summary>
        /// Returns the whole table row for the given level without clamping, for callers that need
        /// fields the properties below don't expose.
        /// </summary>
        public HeavyTrapProperty GetPropertyData(int level)
        {
            return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(level);
        }


		#region declaration
		public override int UpgradeRequireMainLevel
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel+1).MainBuildingLv;
			}
		}
		
		
		/// <summary>
		/// The row count of the table is used as the top level, so level keys are treated as
		/// running from 1 up to this count.
		/// </summary>
		public override int LevelMax
		{
	        get
			{
				return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.HeavyTrapPropertyList.Count;
			}
		}
		
		
		protected override int GetHpMax
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints;
			}
		}
		
		
		public override int UpgradingCostGold
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel+1).UpgradingCostGold;
			}
		}
		
		/// <summary>
		/// This and the other scale, shadow and position values for this building are constant
		/// zero, not per-level table values.
		/// </summary>
		public override float ScaleX
		{
	        get
			{
				return 0;
			}
		}
		
		public override float ScaleY
		{
	        get
			{
				return 0;
			}
		}
		
		public override float ShadowScaleX
		{
	        get
			{
				return 0;
			}
		}
		
		public override float ShadowScaleY
		{
	        get
			{
				return 0;
			}
		}
		
		public override float ShadowPosX
		{
	        get
			{
				return 0;
			}
		}
		
		public override float ShadowPosY
		{
	        get
			{
				return 0;
			}
		}
		
		public override float ShadowPosZ
		{
		get
			{
				return 0;
			}
		}
		
		


		public override float PosX
		{
	        get
			{
				return 0;
			}
		}
		
		public override float PosY
		{
	        get
			{
				return 0;
			}
		}
		
		public override float PosZ
		{
	        get
			{
				return 0f;
			}
		}
		
		
		public override int UpgradingCostMana
		{
	        get
			{
				return 0;
			}
		}
		
		public override float DpsBase
		{
	        get
			{
				return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Damage;
			}
		}

		/// <summary>
		/// Only the upper bound is clamped: asking for level 12 when LevelMax is 10 returns the
		/// level 10 damage, while level 0 or below is looked up as given.
		/// </summary>
		public override float GetDps(int level)
        {
            int lv = level;
            if (lv > LevelMax)
                lv = LevelMax;
			return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(lv).Damage;
        }

		public override float RangeBase
		{
			get
			{
				return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel).Range;
			}
		}

        /// <summary>
        /// Clamps into 1..LevelMax before the lookup, so 0 becomes 1 and LevelMax + 3 becomes
        /// LevelMax.
        /// </summary>
        public override float GetRange(int level)
        {
            if (level == 0)
                level = 1;
            if (level > LevelMax)
                level = LevelMax;
			return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(level).Range;
        }

        public override DamageType DamageType
		{
			get
			{
				return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel).DamageType;
			}
		}

        /// <summary>
        /// Same upper-only clamp as GetDps.
        /// </summary>
        public override DamageType GetDamageType(int level)
        {
            int lv = level;
            if (lv > LevelMax)
                lv = LevelMax;
			return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(lv).DamageType;
        }

        public override TargetType TargetType
		{
			get
			{
				return CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel).TargetType;
			}
		}
		
		public override int UpgradingTime
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
			}
		}
		
		/// <summary>
		/// Refill capacity and per-unit refill cost come from the current level's row, so they
		/// change as soon as BuildingLevel changes.
		/// </summary>
		public override int MaxFillCount
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel).AutoFillCountMax;
			}
		}
		
		public override int FillPerCost
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.HeavyTrapPropertyData.GetPropertyByKeyName(BuildingLevel).FillOneCost;
			}
		}
        #endregion
	}
