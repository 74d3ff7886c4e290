/*
 * Holds a tower level's combat and upgrade stats. FillByDb fills them from a db_tower5 row, and
 * Serialize and DeSerialize save them to and load them from a MemoryStream. Eight stats are
 * properties with no plain backing value: the setter keeps the byte array from BufferBite.Bite,
 * and the getter decodes it with DebiteInt or DebiteFloat each time it is read. All other stats
 * are public fields. Both stream methods depend on one shared field order.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower5Property : PropertyBase
    {
		public int Level;
		/// <summary>
		/// Null until the Hitpoints setter runs for the first time. No other code here writes it.
		/// </summary>
		private byte[] _HitpointsBytes;
		public int Hitpoints
        {
			get
            {
				// Reports 0 when nothing has been stored, so Serialize emits 0 for unset stats.
				if(_HitpointsBytes == null)
                {
					return 0;
                }
				return BufferBite.DebiteInt(_HitpointsBytes);
            }
			set
            {
				// Replaces the stored array with Bite's encoding of the assigned value.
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
		/// Float form of the pattern, decoded through DebiteFloat.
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
		/// The argument must be a db_tower5. For any other type the as-cast gives null, and the
		/// first member access throws NullReferenceException. Encoded stats are assigned through
		/// their setters, which re-encode them.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower5 dbData = data as db_tower5;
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
		/// Produces 14 values: Level to Rate as ten ints, Radius as a float, AoeLimit and Exp as
		/// ints, and AttackPerSecond as a float. Getters decode the encoded stats before writing.
		/// </summary>
		public override void Serialize(MemoryStream stream)
        {
			
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostGold);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			// Enums are stored as ints, so renumbering TargetType or DamageType members alters how
			// existing data reads back.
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
		/// Must read the 14 values in the same order and with the same types Serialize used, or all
		/// later fields get shifted data.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
        {
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostGold = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			// Accepts any stored int as a TargetType, whether or not a member has that value.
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
