/*
 * Holds one level's scale, shadow and position values for a tower. FillByDb copies them from a
 * db_tower1Size row, and Serialize and DeSerialize write them to or read them from a MemoryStream
 * through RecordHelper. Those two methods must stay in step: both handle Level first, then the ten
 * floats in the same order.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower1SizeProperty : PropertyBase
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

		/// <summary>
		/// Expects a db_tower1Size. For any other type the as-cast yields null, and the first
		/// member read then throws NullReferenceException.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower1Size dbData = data as db_tower1Size;
			Level = dbData.Level;
			ScaleX = dbData.ScaleX;
			ScaleY = dbData.ScaleY;
			ShadowScaleX = dbData.ShadowScaleX;
			ShadowScaleY = dbData.ShadowScaleY;
			ShadowPosX = dbData.ShadowPosX;
			ShadowPosY = dbData.ShadowPosY;
			ShadowPosZ = dbData.ShadowPosZ;
			PosX = dbData.PosX;
			PosY = dbData.PosY;
			PosZ = dbData.PosZ;

        }

		/// <summary>
		/// Writes one int, then ten floats from ScaleX through PosZ. Adding or moving a field here
		/// without the same change in DeSerialize shifts every value read back after it.
		/// </summary>
		public override void Serialize(MemoryStream stream)
        {
			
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

		/// <summary>
		/// Reads values back in exactly the order Serialize wrote them, starting from the stream's
		/// current position.
		/// </summary>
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
