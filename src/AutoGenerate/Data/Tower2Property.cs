/*
 * Carries one level's combat and upgrade stats for a tower. FillByDb fills them from a db_tower2
 * row, and Serialize and DeSerialize write them to and read them from a MemoryStream. Hitpoints,
 * Dps, Range, Rate, Radius, AoeLimit, Exp and AttackPerSecond are not plain fields: each stores
 * only the byte array returned by BufferBite.Bite and decodes it with DebiteInt or DebiteFloat on
 * every read. Everything else is a public field. Serialize and DeSerialize share one fixed field
 * order, so both must change together.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower2Property : PropertyBase
    {
		public int Level;
		/// <summary>
		/// Stays null until the Hitpoints setter first runs, and only that setter writes it.
		/// </summary>
		private byte[] _HitpointsBytes;
		public int Hitpoints
        {
			get
            {
				// A property that was never assigned reads as 0, so Serialize writes 0 for it.
				if(_HitpointsBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_HitpointsBytes);
            }
			set
            {
				// Each assignment replaces the stored array with whatever Bite returns for the new
				// value.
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
		/// Float counterpart of the int properties: the value is encoded by Bite and decoded with
		/// DebiteFloat.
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
		/// Requires a db_tower2. The as-cast gives null for any other type, and the first member
		/// access then throws NullReferenceException. Encoded properties are assigned through their
		/// setters, so each one is re-encoded here.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower2 dbData = data as db_tower2;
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
		/// Emits 14 values in order: ten ints (Level through Rate), Radius as a float, AoeLimit and
		/// Exp as ints, then AttackPerSecond as a float. The getters decode the encoded properties
		/// before each write.
		/// </summary>
		public override void Serialize(MemoryStream stream)
        {
			
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostGold);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			// Enums are written as their underlying ints, so reordering or renumbering TargetType
			// or DamageType members changes what already written data means.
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
		/// Must read the same 14 values, with the same int or float choice at each position, as
		/// Serialize wrote. Otherwise every later field picks up misaligned data.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
        {
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			// The cast accepts any int, including one that matches no declared member.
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
