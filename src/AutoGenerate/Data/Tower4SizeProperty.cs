/*
 * Carries one tower level's scale, shadow and position data. FillByDb loads it from a
 * db_tower4Size row, and Serialize and DeSerialize pass it through a MemoryStream via
 * RecordHelper. The two stream methods share one order, an int Level and then ten floats, and must
 * change together.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower4SizeProperty : PropertyBase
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
		/// Works only with a db_tower4Size. Any other type makes the as-cast produce null, and
		/// reading Level then throws NullReferenceException.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower4Size dbData = data as db_tower4Size;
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
		/// Emits Level as an int, then the scale, shadow scale, shadow position and position floats
		/// in declaration order.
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
		/// Step-for-step mirror of Serialize. Moving one read without moving the matching write
		/// misassigns all the values after it.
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
