/*
 * Copies a db_lucky_houseSize row, one int Level followed by ten floats for scale, shadow scale,
 * shadow position and position, and exchanges it with a MemoryStream. Serialize and DeSerialize
 * list the fields in the same order. That shared order is the only thing tying the written bytes
 * to the fields they fill, since the stream holds bare values.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class LuckyHouseSizeProperty : PropertyBase
	{
		public int Level;
		public float ScaleX;
		public float ScaleY;
		public float ShadowScaleX;
		public float ShadowScaleY;
		public float ShadowPosX;
		public float ShadowPosY;
		public float ShadowPosZ;
		public float PosX;
		public float PosY;
		public float PosZ;

		public void FillByDb(db_base data)
		{
			// The as cast gives null for any other record type, and the first field access then
			// throws NullReferenceException.
			db_lucky_houseSize realData = data as AutoGenerate.DbClass.db_lucky_houseSize;
			Level = realData.Level;
			ScaleX = realData.ScaleX;
			ScaleY = realData.ScaleY;
			ShadowScaleX = realData.ShadowScaleX;
			ShadowScaleY = realData.ShadowScaleY;
			ShadowPosX = realData.ShadowPosX;
			ShadowPosY = realData.ShadowPosY;
			ShadowPosZ = realData.ShadowPosZ;
			PosX = realData.PosX;
			PosY = realData.PosY;
			PosZ = realData.PosZ;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Level is the only int, written first. The X/Y and X/Y/Z groups after it must stay
			// adjacent and in this order in both methods, or the values swap silently, since every
			// float occupies the same kind of slot.
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteFloat(stream, ScaleX);
			RecordHelper.WriteFloat(stream, ScaleY);
			RecordHelper.WriteFloat(stream, ShadowScaleX);
			RecordHelper.WriteFloat(stream, ShadowScaleY);
			RecordHelper.WriteFloat(stream, ShadowPosX);
			RecordHelper.WriteFloat(stream, ShadowPosY);
			RecordHelper.WriteFloat(stream, ShadowPosZ);
			RecordHelper.WriteFloat(stream, PosX);
			RecordHelper.WriteFloat(stream, PosY);
			RecordHelper.WriteFloat(stream, PosZ);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Level = RecordHelper.ReadInt(stream);
			ScaleX = RecordHelper.ReadFloat(stream);
			ScaleY = RecordHelper.ReadFloat(stream);
			ShadowScaleX = RecordHelper.ReadFloat(stream);
			ShadowScaleY = RecordHelper.ReadFloat(stream);
			ShadowPosX = RecordHelper.ReadFloat(stream);
			ShadowPosY = RecordHelper.ReadFloat(stream);
			ShadowPosZ = RecordHelper.ReadFloat(stream);
			PosX = RecordHelper.ReadFloat(stream);
			PosY = RecordHelper.ReadFloat(stream);
			PosZ = RecordHelper.ReadFloat(stream);
		}
	}
}
