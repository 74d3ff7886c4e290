/*
 * Holds one db_skill_frost row. Level and Number are plain ints, while FrostTime, CastDistance,
 * RechargeTime and BattlefieldCoolDown are kept only as BufferBite-encoded byte arrays behind int
 * properties. FillByDb and DeSerialize assign through those properties and Serialize reads through
 * them, so all six values go out as plain ints in declaration order.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class MageSkillFrostProperty : PropertyBase
	{
		public int Level;
		public int Number;
		/// <summary>
		/// These arrays are null until first set, and each getter then yields 0 instead of calling
		/// DebiteInt.
		/// </summary>
		private byte[] _FrostTimeBytes;
		private byte[] _CastDistanceBytes;
		private byte[] _RechargeTimeBytes;
		private byte[] _BattlefieldCoolDownBytes;

		public void FillByDb(db_base data)
		{
			// A record of another type leaves realData null, so the next line throws
			// NullReferenceException.
			db_skill_frost realData = data as AutoGenerate.DbClass.db_skill_frost;
			Level = realData.Level;
			Number = realData.Number;
			FrostTime = realData.FrostTime;
			CastDistance = realData.CastDistance;
			RechargeTime = realData.RechargeTime;
			BattlefieldCoolDown = realData.BattlefieldCoolDown;
		}

		public int FrostTime
		{
			get
			{
				if (_FrostTimeBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_FrostTimeBytes);
			}
			set
			{
				_FrostTimeBytes = BufferBite.Bite(value);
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
			// The order here must match DeSerialize field for field, since the stream holds six
			// bare ints with no names.
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Number);
			RecordHelper.WriteInt(stream, FrostTime);
			RecordHelper.WriteInt(stream, CastDistance);
			RecordHelper.WriteInt(stream, RechargeTime);
			RecordHelper.WriteInt(stream, BattlefieldCoolDown);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			Number = RecordHelper.ReadInt(stream);
			FrostTime = RecordHelper.ReadInt(stream);
			CastDistance = RecordHelper.ReadInt(stream);
			RechargeTime = RecordHelper.ReadInt(stream);
			BattlefieldCoolDown = RecordHelper.ReadInt(stream);
		}
	}
}
