/*
 * Holds one level's stats for a trap, filled from a db_trap row by FillByDb. Serialize and
 * DeSerialize pass them through a MemoryStream as a flat record. Level, the upgrade numbers and
 * both enums are plain fields. Hitpoints, Damage, Range, Radius, Delay, AoeLimit, Exp,
 * AutoFillCountMax and FillOneCost are each held as a BufferBite byte array and rebuilt on every
 * get. The record is thirteen ints and two floats, with Radius and Delay the two floats in the
 * middle.
 */
using System;
using System.IO;
using AutoGenerate;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class TrapProperty : PropertyBase
	{ 
		public Int32 Level;

		/// <summary>
		/// Null means Hitpoints was never set, and the getter then returns 0. Once set, the value
		/// is held only as these bytes, so always read it through the property.
		/// </summary>
		private byte[] _HitpointsBytes;
		public Int32 Hitpoints
		{
			get
			{
				if (_HitpointsBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_HitpointsBytes);
			}
			set
			{
				// The int is cast to Int64 before Bite. DebiteInt in the getter converts the bytes
				// back to Int32.
				_HitpointsBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		public Int32 UpgradingCostGold;

		public Int32 UpgradingTime;

		public Int32 MainBuildingLv;

		public	AutoGenerate.Type.TargetType TargetType;

		public	AutoGenerate.Type.DamageType DamageType;

		private byte[] _DamageBytes;
		public Int32 Damage
		{
			get
			{
				if (_DamageBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_DamageBytes);
			}
			set
			{
				_DamageBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _RangeBytes;
		public Int32 Range
		{
			get
			{
				if (_RangeBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_RangeBytes);
			}
			set
			{
				_RangeBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _RadiusBytes;
		public float Radius
		{
			get
			{
				if (_RadiusBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteFloat (_RadiusBytes);
			}
			set
			{
				// Float properties here, Radius and Delay, hand the value to Bite without a cast
				// and read it back through DebiteFloat.
				_RadiusBytes = AutoGenerate.BufferBite.Bite(value);
			}
		} 

		private byte[] _DelayBytes;
		public float Delay
		{
			get
			{
				if (_DelayBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteFloat (_DelayBytes);
			}
			set
			{
				_DelayBytes = AutoGenerate.BufferBite.Bite(value);
			}
		} 

		private byte[] _AoeLimitBytes;
		public Int32 AoeLimit
		{
			get
			{
				if (_AoeLimitBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_AoeLimitBytes);
			}
			set
			{
				_AoeLimitBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _ExpBytes;
		public Int32 Exp
		{
			get
			{
				if (_ExpBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_ExpBytes);
			}
			set
			{
				_ExpBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _AutoFillCountMaxBytes;
		public Int32 AutoFillCountMax
		{
			get
			{
				if (_AutoFillCountMaxBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_AutoFillCountMaxBytes);
			}
			set
			{
				_AutoFillCountMaxBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _FillOneCostBytes;
		public Int32 FillOneCost
		{
			get
			{
				if (_FillOneCostBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_FillOneCostBytes);
			}
			set
			{
				_FillOneCostBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 


		public TrapProperty()
		{
		}

		

		
		public void FillByDb(db_base data)
		{
			// data must be a db_trap. For any other type or null the as cast gives null, and the
			// Level read throws NullReferenceException.
			var real_data = data as db_trap;
			this.Level = real_data.Level;
			Hitpoints = real_data.Hitpoints;
			
			
			UpgradingCostGold = real_data.UpgradingCostGold;
			UpgradingTime = real_data.UpgradingTime;
			MainBuildingLv = real_data.MainBuildingLv;
			TargetType = real_data.TargetType;
			DamageType = real_data.DamageType;
			Damage = real_data.Damage;
			
			
			Range = real_data.Range;
			
			
			Radius = real_data.Radius;
			
			
			Delay = real_data.Delay;
			
			
			AoeLimit = real_data.AoeLimit;
			
			
			Exp = real_data.Exp;
			
			
			AutoFillCountMax = real_data.AutoFillCountMax;
			
			
			FillOneCost = real_data.FillOneCost;
			
		}
		
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Hitpoints);
			RecordHelper.WriteInt(stream, this.UpgradingCostGold);
			RecordHelper.WriteInt(stream, this.UpgradingTime);
			RecordHelper.WriteInt(stream, this.MainBuildingLv);
			// The enums are written as their int values. DeSerialize casts them back without
			// checking that the int names a defined member.
			RecordHelper.WriteInt(stream, (int)this.TargetType);
			RecordHelper.WriteInt(stream, (int)this.DamageType);
			RecordHelper.WriteInt(stream, this.Damage);
			RecordHelper.WriteInt(stream, this.Range);
			RecordHelper.WriteFloat(stream,this.Radius);
			// Radius and Delay are the only floats, written tenth and eleventh. DeSerialize must
			// read floats at those same two positions.
			RecordHelper.WriteFloat(stream,this.Delay);
			RecordHelper.WriteInt(stream, this.AoeLimit);
			RecordHelper.WriteInt(stream, this.Exp);
			RecordHelper.WriteInt(stream, this.AutoFillCountMax);
			RecordHelper.WriteInt(stream, this.FillOneCost);
		}
		
		/// <summary>
		/// Reads in the exact order Serialize writes. For example, reading AutoFillCountMax after
		/// FillOneCost would swap the two values.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			TargetType = (AutoGenerate.Type.TargetType)RecordHelper.ReadInt(stream);
			DamageType = (AutoGenerate.Type.DamageType)RecordHelper.ReadInt(stream);
			Damage = RecordHelper.ReadInt(stream);
			Range = RecordHelper.ReadInt(stream);
			Radius = RecordHelper.ReadFloat(stream);
			Delay = RecordHelper.ReadFloat(stream);
			AoeLimit = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
			AutoFillCountMax = RecordHelper.ReadInt(stream);
			FillOneCost = RecordHelper.ReadInt(stream);
		}
	}
}
