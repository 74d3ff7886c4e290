/*
 * Holds one level's combat and upgrade stats, filled from a db_tower7 row by FillByDb. Serialize
 * and DeSerialize stream them as a flat record through a MemoryStream. Level, the upgrade numbers
 * and both enums are plain fields. Hitpoints, Dps, Range, Rate, Radius, AoeLimit, Exp,
 * AttackPerSecond and PauseTime are each stored as a BufferBite byte array that is converted back
 * on every get. The record is twelve ints and three floats; AttackPerSecond and PauseTime are the
 * last two.
 */
using System;
using System.IO;
using AutoGenerate;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class Tower7Property : PropertyBase
	{ 
		public Int32 Level;

		/// <summary>
		/// Null until the first assignment to Hitpoints, which the getter maps to 0. Once set, the
		/// number exists only in this array, so reads must use the property.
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
				// Bite receives the value widened to Int64, and DebiteInt returns it as an Int32
				// on the next read.
				_HitpointsBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		public Int32 UpgradingCostGold;

		public Int32 UpgradingTime;

		public Int32 MainBuildingLv;

		public	AutoGenerate.Type.TargetType TargetType;

		public	AutoGenerate.Type.DamageType DamageType;

		private byte[] _DpsBytes;
		public Int32 Dps
		{
			get
			{
				if (_DpsBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_DpsBytes);
			}
			set
			{
				_DpsBytes = AutoGenerate.BufferBite.Bite((Int64)value);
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

		private byte[] _RateBytes;
		public Int32 Rate
		{
			get
			{
				if (_RateBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_RateBytes);
			}
			set
			{
				_RateBytes = AutoGenerate.BufferBite.Bite((Int64)value);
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
				// Float properties such as Radius, AttackPerSecond and PauseTime pass the value to
				// Bite uncast and read it back with DebiteFloat.
				_RadiusBytes = AutoGenerate.BufferBite.Bite(value);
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

		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
				if (_AttackPerSecondBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteFloat (_AttackPerSecondBytes);
			}
			set
			{
				_AttackPerSecondBytes = AutoGenerate.BufferBite.Bite(value);
			}
		} 

		private byte[] _PauseTimeBytes;
		public float PauseTime
		{
			get
			{
				if (_PauseTimeBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteFloat (_PauseTimeBytes);
			}
			set
			{
				_PauseTimeBytes = AutoGenerate.BufferBite.Bite(value);
			}
		} 


		public Tower7Property()
		{
		}

		

		
		public void FillByDb(db_base data)
		{
			// Expects a db_tower7. Anything else, or null, makes real_data null, and reading Level
			// throws NullReferenceException.
			var real_data = data as db_tower7;
			this.Level = real_data.Level;
			Hitpoints = real_data.Hitpoints;
			
			
			UpgradingCostGold = real_data.UpgradingCostGold;
			UpgradingTime = real_data.UpgradingTime;
			MainBuildingLv = real_data.MainBuildingLv;
			TargetType = real_data.TargetType;
			DamageType = real_data.DamageType;
			Dps = real_data.Dps;
			
			
			Range = real_data.Range;
			
			
			Rate = real_data.Rate;
			
			
			Radius = real_data.Radius;
			
			
			AoeLimit = real_data.AoeLimit;
			
			
			Exp = real_data.Exp;
			
			
			AttackPerSecond = real_data.AttackPerSecond;
			
			
			PauseTime = real_data.PauseTime;
			
		}
		
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Hitpoints);
			RecordHelper.WriteInt(stream, this.UpgradingCostGold);
			RecordHelper.WriteInt(stream, this.UpgradingTime);
			RecordHelper.WriteInt(stream, this.MainBuildingLv);
			// TargetType and DamageType are written as ints. Reading them back casts any int to
			// the enum, defined member or not.
			RecordHelper.WriteInt(stream, (int)this.TargetType);
			RecordHelper.WriteInt(stream, (int)this.DamageType);
			RecordHelper.WriteInt(stream, this.Dps);
			RecordHelper.WriteInt(stream, this.Range);
			RecordHelper.WriteInt(stream, this.Rate);
			RecordHelper.WriteFloat(stream,this.Radius);
			RecordHelper.WriteInt(stream, this.AoeLimit);
			RecordHelper.WriteInt(stream, this.Exp);
			RecordHelper.WriteFloat(stream,this.AttackPerSecond);
			RecordHelper.WriteFloat(stream,this.PauseTime);
		}
		
		/// <summary>
		/// The sequence must match Serialize exactly. For example, if PauseTime were read before
		/// AttackPerSecond, the two floats would swap values.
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
			Dps = RecordHelper.ReadInt(stream);
			Range = RecordHelper.ReadInt(stream);
			Rate = RecordHelper.ReadInt(stream);
			Radius = RecordHelper.ReadFloat(stream);
			AoeLimit = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			PauseTime = RecordHelper.ReadFloat(stream);
		}
	}
}
