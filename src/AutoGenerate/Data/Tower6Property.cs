/*
 * Carries one level's combat and upgrade stats, which FillByDb fills from a db_tower6 row.
 * Serialize and DeSerialize move them through a MemoryStream as a flat record. Level, the upgrade
 * numbers and the two enums sit in plain fields. Hitpoints, Dps, Range, Rate, Radius, AoeLimit,
 * Exp and AttackPerSecond are each kept as a byte array made by BufferBite and turned back into a
 * number on every read. The record holds twelve ints and two floats, in the order Serialize writes
 * them.
 */
using System;
using System.IO;
using AutoGenerate;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class Tower6Property : PropertyBase
	{ 
		public Int32 Level;

		/// <summary>
		/// Stays null until Hitpoints is first set, and the getter reports 0 in that case. After
		/// that the value lives only in this array, so readers must go through the property rather
		/// than the field.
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
				// The Int32 is widened to Int64 before Bite, and DebiteInt in the getter turns the
				// bytes back into an Int32.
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
				// Unlike the int properties, the float goes to Bite without a cast and comes back
				// through DebiteFloat.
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


		public Tower6Property()
		{
		}

		

		
		public void FillByDb(db_base data)
		{
			// data must be a db_tower6. Any other type or null leaves real_data null, and the
			// first member read throws NullReferenceException.
			var real_data = data as db_tower6;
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
			
		}
		
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Hitpoints);
			RecordHelper.WriteInt(stream, this.UpgradingCostGold);
			RecordHelper.WriteInt(stream, this.UpgradingTime);
			RecordHelper.WriteInt(stream, this.MainBuildingLv);
			// Enums go out as their int value. DeSerialize casts the int back, and C# accepts any
			// int there, even one that matches no member of TargetType or DamageType.
			RecordHelper.WriteInt(stream, (int)this.TargetType);
			RecordHelper.WriteInt(stream, (int)this.DamageType);
			RecordHelper.WriteInt(stream, this.Dps);
			RecordHelper.WriteInt(stream, this.Range);
			RecordHelper.WriteInt(stream, this.Rate);
			RecordHelper.WriteFloat(stream,this.Radius);
			RecordHelper.WriteInt(stream, this.AoeLimit);
			RecordHelper.WriteInt(stream, this.Exp);
			RecordHelper.WriteFloat(stream,this.AttackPerSecond);
		}
		
		/// <summary>
		/// Reads must mirror Serialize field for field. Radius is the eleventh value and
		/// AttackPerSecond the last, both floats, and moving either one shifts everything after it.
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
		}
	}
}
