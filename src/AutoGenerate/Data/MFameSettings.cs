/*
 * Copies ID, PlayerFameFormFame and mFame from a db_mFame record and streams them as one int and
 * two floats in that order.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class MFameSettings : PropertyBase
	{
		public int ID;
		public float PlayerFameFormFame;
		public float mFame;

		public void FillByDb(db_base data)
		{
			// The as cast returns null for other record types, so FillByDb then throws on the
			// first field read.
			db_mFame realData = data as AutoGenerate.DbClass.db_mFame;
			ID = realData.ID;
			PlayerFameFormFame = realData.PlayerFameFormFame;
			mFame = realData.mFame;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteFloat(stream, PlayerFameFormFame);
			RecordHelper.WriteFloat(stream, mFame);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			PlayerFameFormFame = RecordHelper.ReadFloat(stream);
			mFame = RecordHelper.ReadFloat(stream);
		}
	}
}
