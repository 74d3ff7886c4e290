/*
 * Copies ID, DiffBaseLV and Multiplier from a db_LootMapMultiplier record and streams them as int,
 * int, float, with Serialize and DeSerialize sharing that order.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class LootMapMultiplierProperty : PropertyBase
	{
		public int ID;
		public int DiffBaseLV;
		public float Multiplier;

		public void FillByDb(db_base data)
		{
			// Any record that is not a db_LootMapMultiplier leaves realData null, so the next line
			// throws.
			db_LootMapMultiplier realData = data as AutoGenerate.DbClass.db_LootMapMultiplier;
			ID = realData.ID;
			DiffBaseLV = realData.DiffBaseLV;
			Multiplier = realData.Multiplier;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteInt(stream, DiffBaseLV);
			RecordHelper.WriteFloat(stream, Multiplier);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			DiffBaseLV = RecordHelper.ReadInt(stream);
			Multiplier = RecordHelper.ReadFloat(stream);
		}
	}
}
