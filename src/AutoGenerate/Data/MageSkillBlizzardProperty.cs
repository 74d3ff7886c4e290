/*
 * Holds one db_skill_blizzard row. Level and Number are plain ints. The other seven values live
 * only in private byte arrays behind properties that encode with BufferBite.Bite on set and decode
 * on get: six as ints and TimeInterval as a float. FillByDb, DeSerialize and Serialize all go
 * through those properties, so the arrays are the single store the three methods share.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class MageSkillBlizzardProperty : PropertyBase
	{
		public int Level;
		public int Number;
		/// <summary>
		/// Each array stays null until its property is first set, and the getters return 0 or 0f
		/// for a null array rather than decoding it.
		/// </summary>
		private byte[] _DamagePerWaveBytes;
		private byte[] _CastDistanceBytes;
		private byte[] _AttackRadiusBytes;
		private byte[] _RechargeTimeBytes;
		private byte[] _WaveNumberBytes;
		private byte[] _TimeIntervalBytes;
		private byte[] _BattlefieldCoolDownBytes;

		public void FillByDb(db_base data)
		{
			// Any record not of type db_skill_blizzard leaves realData null, and the first access
			// throws.
			db_skill_blizzard realData = data as AutoGenerate.DbClass.db_skill_blizzard;
			Level = realData.Level;
			Number = realData.Number;
			DamagePerWave = realData.DamagePerWave;
			CastDistance = realData.CastDistance;
			AttackRadius = realData.AttackRadius;
			RechargeTime = realData.RechargeTime;
			WaveNumber = realData.WaveNumber;
			TimeInterval = realData.TimeInterval;
			BattlefieldCoolDown = realData.BattlefieldCoolDown;
		}

		public int DamagePerWave
		{
			get
			{
				if (_DamagePerWaveBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_DamagePerWaveBytes);
			}
			set
			{
				_DamagePerWaveBytes = BufferBite.Bite(value);
			}
		}

		public int CastDistance
		{
			get
			{
				if (_CastDistanceBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_CastDistanceBytes);
			}
			set
			{
				_CastDistanceBytes = BufferBite.Bite(value);
			}
		}

		public int AttackRadius
		{
			get
			{
				if (_AttackRadiusBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_AttackRadiusBytes);
			}
			set
			{
				_AttackRadiusBytes = BufferBite.Bite(value);
			}
		}

		public int RechargeTime
		{
			get
			{
				if (_RechargeTimeBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_RechargeTimeBytes);
			}
			set
			{
				_RechargeTimeBytes = BufferBite.Bite(value);
			}
		}

		public int WaveNumber
		{
			get
			{
				if (_WaveNumberBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_WaveNumberBytes);
			}
			set
			{
				_WaveNumberBytes = BufferBite.Bite(value);
			}
		}

		public float TimeInterval
		{
			get
			{
				// TimeInterval decodes with DebiteFloat, not DebiteInt. Its bytes come from the
				// float overload of Bite, so reading them with the int decoder would give a
				// different number.
				if (_TimeIntervalBytes == null)
				{
					return 0f;
				}
				return BufferBite.DebiteFloat(_TimeIntervalBytes);
			}
			set
			{
				_TimeIntervalBytes = BufferBite.Bite(value);
			}
		}

		public int BattlefieldCoolDown
		{
			get
			{
				if (_BattlefieldCoolDownBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_BattlefieldCoolDownBytes);
			}
			set
			{
				_BattlefieldCoolDownBytes = BufferBite.Bite(value);
			}
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Number);
			RecordHelper.WriteInt(stream, DamagePerWave);
			RecordHelper.WriteInt(stream, CastDistance);
			RecordHelper.WriteInt(stream, AttackRadius);
			RecordHelper.WriteInt(stream, RechargeTime);
			RecordHelper.WriteInt(stream, WaveNumber);
			// TimeInterval is the only float in the record, eighth after Level, Number and five
			// ints. DeSerialize reads it with ReadFloat at the same position, and
			// BattlefieldCoolDown follows as the last int.
			RecordHelper.WriteFloat(stream, TimeInterval);
			RecordHelper.WriteInt(stream, BattlefieldCoolDown);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			Number = RecordHelper.ReadInt(stream);
			DamagePerWave = RecordHelper.ReadInt(stream);
			CastDistance = RecordHelper.ReadInt(stream);
			AttackRadius = RecordHelper.ReadInt(stream);
			RechargeTime = RecordHelper.ReadInt(stream);
			WaveNumber = RecordHelper.ReadInt(stream);
			TimeInterval = RecordHelper.ReadFloat(stream);
			BattlefieldCoolDown = RecordHelper.ReadInt(stream);
		}
	}
}
