/*
 * Keeps one tower level's combat and upgrade stats. FillByDb fills them from a db_tower4 row, and
 * Serialize and DeSerialize write them to and read them from a MemoryStream. Hitpoints, Dps,
 * Range, Rate, Radius, AoeLimit, Exp and AttackPerSecond are held only as byte arrays. Each setter
 * stores BufferBite.Bite's result, and each getter decodes it with DebiteInt or DebiteFloat. The
 * remaining values are public fields. Serialize and DeSerialize rely on the same fixed field
 * order.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower4Property : PropertyBase
    {
		public int Level;
		/// <summary>
		/// Only the Hitpoints setter assigns this array. It is null before that first assignment.
		/// </summary>
		private byte[] _HitpointsBytes;
		public int Hitpoints
        {
			get
            {
				// A null array reads as 0, so an unset stat is serialized as 0.
				if(_HitpointsBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_HitpointsBytes);
            }
			set
            {
				// Every assignment swaps in the array Bite returns for the new value.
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
		/// Float version of the same pattern, decoded through DebiteFloat.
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
		/// Expects a db_tower4. The as-cast yields null otherwise, and the first member access then
		/// throws NullReferenceException. The encoded stats pass through their setters and are
		/// stored re-encoded.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower4 dbData = data as db_tower4;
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
		/// Writes 14 values in this order: ten ints from Level to Rate, Radius as a float, AoeLimit
		/// and Exp as ints, and AttackPerSecond as a float. The encoded stats are decoded by their
		/// getters first.
		/// </summary>
		public override void Serialize(MemoryStream stream)
        {
			
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostGold);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			// Enum members are stored by numeric value, so renumbering TargetType or DamageType
			// changes the meaning of data already written.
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
		/// Reads the same 14 values with matching int or float calls. A single mismatch misaligns
		/// everything read after it.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
        {
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			// No range check: any int read becomes a TargetType.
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
