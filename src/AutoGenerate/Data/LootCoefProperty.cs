/*
 * Copies a db_LootCoef record, made of a BuildingType enum, a float and an int, and writes or
 * reads it as int, float, int.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;

	[Serializable]
	public class LootCoefProperty : PropertyBase
	{
		public BuildingType BuildingType;
		public float PercentagePreserve;
		public int ResourceCeiling;

		public void FillByDb(db_base data)
		{
			db_LootCoef realData = data as AutoGenerate.DbClass.db_LootCoef;
			BuildingType = realData.BuildingType;
			PercentagePreserve = realData.PercentagePreserve;
			ResourceCeiling = realData.ResourceCeiling;
		}

		public override void Serialize(MemoryStream stream)
		{
			// The enum is stored as its int value and cast back in DeSerialize without a check.
			// Renumbering BuildingType members therefore changes what already-stored records
			// decode to.
			RecordHelper.WriteInt(stream, (int)BuildingType);
			RecordHelper.WriteFloat(stream, PercentagePreserve);
			RecordHelper.WriteInt(stream, ResourceCeiling);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			BuildingType = (BuildingType)RecordHelper.ReadInt(stream);
			PercentagePreserve = RecordHelper.ReadFloat(stream);
			ResourceCeiling = RecordHelper.ReadInt(stream);
		}
	}
}
