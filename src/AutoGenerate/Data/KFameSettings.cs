/*
 * Copies an ID and two floats from a db_KFame record and moves them to and from a stream as int,
 * float, float in that order.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class KFameSettings : PropertyBase
	{
		public int ID;
		public float PlayerFameForK;
		public float KFame;

		public void FillByDb(db_base data)
		{
			// The source type is db_KFame, not a type named after this class. Any other record
			// leaves realData null and throws on the next line.
			db_KFame realData = data as AutoGenerate.DbClass.db_KFame;
			ID = realData.ID;
			PlayerFameForK = realData.PlayerFameForK;
			KFame = realData.KFame;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteFloat(stream, PlayerFameForK);
			RecordHelper.WriteFloat(stream, KFame);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			PlayerFameForK = RecordHelper.ReadFloat(stream);
			KFame = RecordHelper.ReadFloat(stream);
		}
	}
}
