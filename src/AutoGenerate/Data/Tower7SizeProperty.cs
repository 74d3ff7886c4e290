/*
 * Keeps one level's scale, shadow and position floats in public fields, loaded from a
 * db_tower7Size row by FillByDb. Serialize and DeSerialize write and read them as Level (an int)
 * followed by ten floats, both walking the fields in one fixed order.
 */
using System;
using System.IO;
using AutoGenerate;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class Tower7SizeProperty : PropertyBase
	{ 
		public Int32 Level;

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


		public Tower7SizeProperty()
		{
		}
		
		/// <summary>
		/// The argument has to be a db_tower7Size. Otherwise the as cast yields null and the first
		/// member read throws NullReferenceException.
		/// </summary>
		public void FillByDb(db_base data)
		{
			var real_data = data as db_tower7Size;
			this.Level = real_data.Level;
			ScaleX = real_data.ScaleX;
			
			
			ScaleY = real_data.ScaleY;
			
			
			ShadowScaleX = real_data.ShadowScaleX;
			
			
			ShadowScaleY = real_data.ShadowScaleY;
			
			
			ShadowPosX = real_data.ShadowPosX;
			
			
			ShadowPosY = real_data.ShadowPosY;
			
			
			ShadowPosZ = real_data.ShadowPosZ;
			
			
			PosX = real_data.PosX;
			
			
			PosY = real_data.PosY;
			
			
			PosZ = real_data.PosZ;
			
		}
		
		/// <summary>
		/// This order defines the record. Any field added or moved here must be added or moved in
		/// DeSerialize at the same position.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteFloat(stream,this.ScaleX);
			RecordHelper.WriteFloat(stream,this.ScaleY);
			RecordHelper.WriteFloat(stream,this.ShadowScaleX);
			RecordHelper.WriteFloat(stream,this.ShadowScaleY);
			RecordHelper.WriteFloat(stream,this.ShadowPosX);
			RecordHelper.WriteFloat(stream,this.ShadowPosY);
			RecordHelper.WriteFloat(stream,this.ShadowPosZ);
			RecordHelper.WriteFloat(stream,this.PosX);
			RecordHelper.WriteFloat(stream,this.PosY);
			RecordHelper.WriteFloat(stream,this.PosZ);
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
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
