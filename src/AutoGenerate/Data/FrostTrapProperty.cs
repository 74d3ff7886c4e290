/*
 * Holds one frost trap level row. Level, the upgrade cost and time, MainBuildingLv and the two
 * enums are plain fields. Hitpoints, Damage, Range, Radius, Delay, AoeLimit, Exp,
 * AutoFillCountMax, FillOneCost and PauseTime exist only as byte arrays behind properties that
 * encode with BufferBite.Bite on set and decode on get. FillByDb fills all of them from a
 * db_frost_trap record. Serialize and DeSerialize move sixteen values in a fixed order: thirteen
 * ints and three floats, Radius, Delay and the final PauseTime.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class FrostTrapProperty : PropertyBase
	{
        public int Level;
        /// <summary>
        /// Backing store for Hitpoints. It is null on a new instance, and the getter turns that
        /// into 0.
        /// </summary>
        private byte[] _HitpointsBytes;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        private byte[] _DamageBytes;
        private byte[] _RangeBytes;
        private byte[] _RadiusBytes;
        private byte[] _DelayBytes;
        private byte[] _AoeLimitBytes;
        private byte[] _ExpBytes;
        private byte[] _AutoFillCountMaxBytes;
        private byte[] _FillOneCostBytes;
        /// <summary>
        /// Backing store for PauseTime, the one encoded value with no counterpart in the otherwise
        /// identical fog trap layout.
        /// </summary>
        private byte[] _PauseTimeBytes;

		public FrostTrapProperty()
		{
		}

        public int Hitpoints 
		{             
			get 
			{
				// The null check lets a fresh instance be read safely before FillByDb or
				// DeSerialize has run, returning 0 rather than decoding null.
				if (_HitpointsBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_HitpointsBytes);
			}             
			set             
			{
				// Only the bytes returned by Bite are kept. Every get decodes them again with
				// DebiteInt, so no plain int copy of the value exists on the object.
				_HitpointsBytes = BufferBite.Bite (value);
            }
		}
        public int Damage 
		{             
			get 
			{
				if (_DamageBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_DamageBytes);
			}             
			set             
			{
				_DamageBytes = BufferBite.Bite (value);
            }
		}
        public int Range 
		{             
			get 
			{
				if (_RangeBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_RangeBytes);
			}             
			set             
			{
				_RangeBytes = BufferBite.Bite (value);
            }
		}
        public float Radius 
		{             
			get 
			{
				// Float properties follow the same pattern with DebiteFloat and return 0 while
				// unset.
				if (_RadiusBytes == null)
					return default(float);
				return BufferBite.DebiteFloat (_RadiusBytes);
			}             
			set             
			{
				_RadiusBytes = BufferBite.Bite (value);
            }
		}
        public float Delay 
		{             
			get 
			{
				if (_DelayBytes == null)
					return default(float);
				return BufferBite.DebiteFloat (_DelayBytes);
			}             
			set             
			{
				_DelayBytes = BufferBite.Bite (value);
            }
		}
        public int AoeLimit 
		{             
			get 
			{
				if (_AoeLimitBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_AoeLimitBytes);
			}             
			set             
			{
				_AoeLimitBytes = BufferBite.Bite (value);
            }
		}
        public int Exp 
		{             
			get 
			{
				if (_ExpBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_ExpBytes);
			}             
			set             
			{
				_ExpBytes = BufferBite.Bite (value);
            }
		}
        public int AutoFillCountMax 
		{             
			get 
			{
				if (_AutoFillCountMaxBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_AutoFillCountMaxBytes);
			}             
			set             
			{
				_AutoFillCountMaxBytes = BufferBite.Bite (value);
            }
		}
        public int FillOneCost 
		{             
			get 
			{
				if (_FillOneCostBytes == null)
					return default(int);
				return BufferBite.DebiteInt (_FillOneCostBytes);
			}             
			set             
			{
				_FillOneCostBytes = BufferBite.Bite (value);
            }
		}
        public float PauseTime 
		{             
			get 
			{
				if (_PauseTimeBytes == null)
					return default(float);
				return BufferBite.DebiteFloat (_PauseTimeBytes);
			}             
			set             
			{
				_PauseTimeBytes = BufferBite.Bite (value);
            }
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			// If data is not a db_frost_trap, the as cast yields null and the next assignment
			// throws NullReferenceException.
			var tempItem = data as AutoGenerate.DbClass.db_frost_trap;
            Level = tempItem.Level;
            Hitpoints = tempItem.Hitpoints;
            UpgradingCostGold = tempItem.UpgradingCostGold;
            UpgradingTime = tempItem.UpgradingTime;
            MainBuildingLv = tempItem.MainBuildingLv;
            TargetType = tempItem.TargetType;
            DamageType = tempItem.DamageType;
            Damage = tempItem.Damage;
            Range = tempItem.Range;
            Radius = tempItem.Radius;
            Delay = tempItem.Delay;
            AoeLimit = tempItem.AoeLimit;
            Exp = tempItem.Exp;
            AutoFillCountMax = tempItem.AutoFillCountMax;
            FillOneCost = tempItem.FillOneCost;
            // PauseTime is assigned last, so after this line every backing byte array has been set
            // through its property.
            PauseTime = tempItem.PauseTime;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			// Values are read through the getters, so the stream holds the decoded numbers and an
			// unset property contributes 0.
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostGold);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			RecordHelper.WriteInt(stream, (int)TargetType);
			RecordHelper.WriteInt(stream, (int)DamageType);
			RecordHelper.WriteInt(stream, Damage);
			RecordHelper.WriteInt(stream, Range);
			RecordHelper.WriteFloat(stream, Radius);
			RecordHelper.WriteFloat(stream, Delay);
			RecordHelper.WriteInt(stream, AoeLimit);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteInt(stream, AutoFillCountMax);
			RecordHelper.WriteInt(stream, FillOneCost);
			// PauseTime is the final float of the record. DeSerialize reads it last with
			// ReadFloat, and moving it would shift every later value.
			RecordHelper.WriteFloat(stream, PauseTime);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			TargetType = (TargetType)RecordHelper.ReadInt(stream);
			DamageType = (DamageType)RecordHelper.ReadInt(stream);
			Damage = RecordHelper.ReadInt(stream);
			Range = RecordHelper.ReadInt(stream);
			Radius = RecordHelper.ReadFloat(stream);
			Delay = RecordHelper.ReadFloat(stream);
			AoeLimit = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
			AutoFillCountMax = RecordHelper.ReadInt(stream);
			FillOneCost = RecordHelper.ReadInt(stream);
			// Assigning through the property re-encodes the value, so a deserialized instance
			// matches one built by FillByDb.
			PauseTime = RecordHelper.ReadFloat(stream);
		}
	}
}
