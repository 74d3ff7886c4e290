/*
 * Supplies a lucky house's per-level values from two tables keyed by level. LuckyHousePropertyData
 * holds hit points, experience and upgrade requirements, and LuckyHouseSizePropertyData holds
 * sprite scale, shadow and position offsets. Values describing the next upgrade read the row for
 * BuildingLevel + 1, while current-state values read the row for BuildingLevelNoneZero. Upgrades
 * are priced in mana only, since the gold cost is always zero.
 */
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

	internal class BuildingLuckyHouse : BuildingBase
	{
		public BuildingLuckyHouse(Role role, TileMap tilemap, Vector3 pos, int buildingType, int buildSize, int blockSize)
			: base(role, tilemap, pos, buildingType, buildSize, blockSize)
		{

		}

		#region declaration
		public override int UpgradeRequireMainLevel
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.LuckyHousePropertyData.GetPropertyByKeyName(BuildingLevel+1).MainBuildingLv;
			}
		}
		
		
		/// <summary>
		/// The top level is the number of rows in the property table.
		/// </summary>
		public override int LevelMax
		{
	        get
			{
				return CharacterDefineData.Instance.Manager.LuckyHousePropertyData.LuckyHousePropertyList.Count;
			}
		}
		
		
		protected override int GetHpMax
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.LuckyHousePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Hitpoints;
			}
		}
		
		
		/// <summary>
		/// Zero gold because this building's upgrade price comes entirely from UpgradingCostMana.
		/// </summary>
		public override int UpgradingCostGold
		{
	        get
			{
				return 0;
			}
		}
		
		
		
		/// <summary>
		/// Reads the next level's row, so at level 2 this is the mana price stored for level 3.
		/// </summary>
		public override int UpgradingCostMana
		{
	        get
			{
				return (int)CharacterDefineData.Instance.Manager.LuckyHousePropertyData.GetPropertyByKeyName(BuildingLevel+1).UpgradingCostMana;
			}
		}
		
		public override int EXP
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.LuckyHousePropertyData.GetPropertyByKeyName(BuildingLevelNoneZero).Exp;
			}
		}
		
		public override int UpgradingTime
		{
			get
			{
				return (int)CharacterDefineData.Instance.Manager.LuckyHousePropertyData.GetPropertyByKeyName(BuildingLevel + 1).UpgradingTime;
			}
		}

        /// <summary>
        /// Row lookup with no clamping; the level is passed through as given.
        /// </summary>
        public LuckyHouseProperty GetPropertyData(int level)
        {
            return CharacterDefineData.Instance.Manager.LuckyHousePropertyData.GetPropertyByKeyName(level);
        }

        /// <summary>
        /// Layout values live in a separate size table, and every layout property below reads it
        /// for BuildingLevelNoneZero, so the visual size follows the current level.
        /// </summary>
        public LuckyHouseSizeProperty GetSizePropertyData(int level)
        {
            return CharacterDefineData.Instance.Manager.LuckyHouseSizePropertyData.GetPropertyByKeyName(level);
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
		#endregion
	}
