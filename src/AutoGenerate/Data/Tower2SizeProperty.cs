/*
 * Holds a tower level's scale, shadow offset and position values. FillByDb fills them from a
 * db_tower2Size row, and Serialize and DeSerialize move them through a MemoryStream using
 * RecordHelper. Serialize and DeSerialize walk the same sequence, Level then ten floats, and must
 * keep doing so.
 */
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
using UnityEngine;

namespace AutoGenerate.Data
{
    [System.Serializable]
    public class Tower2SizeProperty : PropertyBase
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
		/// Only a db_tower2Size works here. Any other type makes the as-cast return null, so
		/// reading Level throws NullReferenceException.
		/// </summary>
		public void FillByDb(db_base data)
        {
			db_tower2Size dbData = data as db_tower2Size;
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
		/// Writes Level as an int, then ScaleX, ScaleY, the three shadow positions after the two
		/// shadow scales, and PosX, PosY, PosZ as floats.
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
		/// Mirrors Serialize step for step. Changing the order in only one of the two methods
		/// misassigns every value that follows.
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
