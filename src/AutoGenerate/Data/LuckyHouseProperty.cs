/*
 * Holds one db_lucky_house row. Hitpoints and Exp are not plain fields: each keeps its value only
 * as a byte array made by BufferBite.Bite, and every read turns it back into an int with
 * BufferBite.DebiteInt. FillByDb and DeSerialize both assign through these properties, so the
 * arrays are filled on either path. Serialize reads through them and writes six ints in
 * declaration order.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class LuckyHouseProperty : PropertyBase
	{
		public int Level;
		private byte[] _HitpointsBytes;
		public int UpgradingCostMana;
		public int UpgradingTime;
		public int MainBuildingLv;
		private byte[] _ExpBytes;

		public void FillByDb(db_base data)
		{
			db_lucky_house realData = data as AutoGenerate.DbClass.db_lucky_house;
			Level = realData.Level;
			Hitpoints = realData.Hitpoints;
			UpgradingCostMana = realData.UpgradingCostMana;
			UpgradingTime = realData.UpgradingTime;
			MainBuildingLv = realData.MainBuildingLv;
			Exp = realData.Exp;
		}

		public int Hitpoints
		{
			get
			{
				// Before any assignment the array is null and the property reports 0, so a freshly
				// constructed object serializes 0 here; Exp behaves the same way.
				if (_HitpointsBytes == null)
				{
					return 0;
				}
				return BufferBite.DebiteInt(_HitpointsBytes);
			}
			set
			{
				_HitpointsBytes = BufferBite.Bite(value);
			}
		}

		public int Exp
		{
			get
			{
				if (_ExpBytes == null)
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

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Hitpoints);
			RecordHelper.WriteInt(stream, UpgradingCostMana);
			RecordHelper.WriteInt(stream, UpgradingTime);
			RecordHelper.WriteInt(stream, MainBuildingLv);
			RecordHelper.WriteInt(stream, Exp);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			Hitpoints = RecordHelper.ReadInt(stream);
			UpgradingCostMana = RecordHelper.ReadInt(stream);
			UpgradingTime = RecordHelper.ReadInt(stream);
			MainBuildingLv = RecordHelper.ReadInt(stream);
			Exp = RecordHelper.ReadInt(stream);
		}
	}
}
