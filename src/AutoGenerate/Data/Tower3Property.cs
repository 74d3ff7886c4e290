/*
 * Stores a tower level's combat and upgrade stats. FillByDb copies them from a db_tower3 row, and
 * Serialize and DeSerialize save them to and load them from a MemoryStream. Eight of the stats are
 * properties backed only by a byte array. The setter stores what BufferBite.Bite returns, and the
 * getter decodes it with BufferBite.DebiteInt or DebiteFloat on each access. The other stats are
 * plain public fields. The write and read methods follow one shared field order.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower3Property : PropertyBase
    {
		public int Level;
		/// <summary>
		/// Null until Hitpoints is first assigned. Only the setter below ever writes it.
		/// </summary>
		private byte[] _HitpointsBytes;
		public int Hitpoints
        {
			get
            {
				// Without a stored array the property reports 0. A fresh instance therefore
				// serializes every encoded stat as 0.
				if(_HitpointsBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_HitpointsBytes);
            }
			set
            {
				// Replaces the stored array with the encoding of the new value on every
				// assignment.
				_HitpointsBytes = BufferBite.Bite(value);
            }
        }
		public int UpgradingCostGold;
		public int UpgradingTime;
		public int MainBuildingLv;
		public TargetType TargetType;
		public DamageType DamageType;
		private byte[] _DpsBytes;
		public int Dps
        {
			get
            {
				if(_DpsBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_DpsBytes);
            }
			set
            {
				_DpsBytes = BufferBite.Bite(value);
            }
        }
		private byte[] _RangeBytes;
		public int Range
        {
			get
            {
				if(_RangeBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_RangeBytes);
            }
			set
            {
				_RangeBytes = BufferBite.Bite(value);
            }
        }
		private byte[] _RateBytes;
		public int Rate
        {
			get
            {
				if(_RateBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_RateBytes);
            }
			set
            {
				_RateBytes = BufferBite.Bite(value);
            }
        }
		private byte[] _RadiusBytes;
		/// <summary>
		/// Same pattern as the int properties, but the bytes are decoded with DebiteFloat.
		/// </summary>
		public float Radius
        {
			get
            {
				if(_RadiusBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteFloat(_RadiusBytes);
            }
			set
            {
				_RadiusBytes = BufferBite.Bite(value);
            }
        }
		private byte[] _AoeLimitBytes;
		public int AoeLimit
        {
			get
            {
				if(_AoeLimitBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_AoeLimitBytes);
            }
			set
            {
				_AoeLimitBytes = BufferBite.Bite(value);
            }
        }
		private byte[] _ExpBytes;
		public int Exp
        {
			get
            {
				if(_ExpBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_ExpBytes);
            }
			set
            {
				_ExpBytes = BufferBite.Bite(value);
            }
        }
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
        {
			get
            {
				if(_AttackPerSecondBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteFloat(_AttackPerSecondBytes);
            }
			set
            {
				_AttackPerSecondBytes = BufferBite.Bite(value);
            }
        }

		/// <summary>
		/// The argument must be a db_tower3. The as-cast turns any other type into null, and the
		/// first member read throws NullReferenceException. Assignments to the encoded properties
		/// run their setters and store fresh encodings.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower3 dbData = data as db_tower3;
			Level = dbData.Level;
			Hitpoints = dbData.Hitpoints;
			UpgradingCostGold = dbData.UpgradingCostGold;
			UpgradingTime = dbData.UpgradingTime;
			MainBuildingLv = dbData.MainBuildingLv;
			TargetType = dbData.TargetType;
			DamageType = dbData.DamageType;
			Dps = dbData.Dps;
			Range = dbData.Range;
			Rate = dbData.Rate;
			Radius = dbData.Radius;
			AoeLimit = dbData.AoeLimit;
			Exp = dbData.Exp;
			AttackPerSecond = dbData.AttackPerSecond;

        }

		/// <summary>
		/// Writes 14 values: Level through Rate as ten ints, Radius as a float, AoeLimit and Exp as
		/// ints, and AttackPerSecond as a float. The encoded stats are decoded by their getters
		/// before each write.
		/// </summary>
		public override void Serialize(MemoryStream stream)
        {
			
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostGold);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			// TargetType and DamageType go out as ints, so renumbering those enums changes how
			// earlier data is read back.
			RecordHelper.WriteInt(stream, (int)TargetType);
			RecordHelper.WriteInt(stream, (int)DamageType);
			RecordHelper.WriteInt(stream, Dps);
			RecordHelper.WriteInt(stream, Range);
			RecordHelper.WriteInt(stream, Rate);
			RecordHelper.WriteFloat(stream, Radius);
			RecordHelper.WriteInt(stream, AoeLimit);
			RecordHelper.WriteInt(stream, Exp);
			RecordHelper.WriteFloat(stream, AttackPerSecond);

        }

		/// <summary>
		/// Reads the 14 values in the exact order and types Serialize wrote them. A mismatch at one
		/// position shifts every value after it.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
        {
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			// Any int read here becomes a TargetType, even one with no named member.
			TargetType = (TargetType)RecordHelper.ReadInt(stream);
			DamageType = (DamageType)RecordHelper.ReadInt(stream);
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
