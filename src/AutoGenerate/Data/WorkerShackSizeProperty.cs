/*
 * Holds per-level model and shadow placement for the worker shack: Level plus ten float scale and
 * position values. FillByDb copies them from a db_worker_shackSize record. Serialize and
 * DeSerialize stream them as one int followed by ten floats, in the order model scale, shadow
 * scale, shadow position, model position.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class WorkerShackSizeProperty : PropertyBase
	{
		//{level}
		public int Level = 0;
		//{模型缩放x}
		public float ScaleX = 0.0f;
		//{模型缩放y}
		public float ScaleY = 0.0f;
		//{阴影缩放x}
		public float ShadowScaleX = 0.0f;
		//{阴影缩放y}
		public float ShadowScaleY = 0.0f;
		//{阴影位置x}
		public float ShadowPosX = 0.0f;
		//{阴影位置y}
		public float ShadowPosY = 0.0f;
		//{阴影位置z}
		public float ShadowPosZ = 0.0f;
		//{模型位置x}
		public float PosX = 0.0f;
		//{模型位置y}
		public float PosY = 0.0f;
		//{模型位置z}
		public float PosZ = 0.0f;
						
		/// <summary>
		/// data must be a db_worker_shackSize; any other type leaves tmp_data null and the first
		/// field read throws NullReferenceException.
		/// </summary>
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_worker_shackSize tmp_data = data as AutoGenerate.DbClass.db_worker_shackSize;
			this.Level = tmp_data.Level;
			this.ScaleX = tmp_data.ScaleX;
			this.ScaleY = tmp_data.ScaleY;
			this.ShadowScaleX = tmp_data.ShadowScaleX;
			this.ShadowScaleY = tmp_data.ShadowScaleY;
			this.ShadowPosX = tmp_data.ShadowPosX;
			this.ShadowPosY = tmp_data.ShadowPosY;
			this.ShadowPosZ = tmp_data.ShadowPosZ;
			this.PosX = tmp_data.PosX;
			this.PosY = tmp_data.PosY;
			this.PosZ = tmp_data.PosZ;
			}
	
		/// <summary>
		/// Only Level is an int; every value after it uses WriteFloat, and DeSerialize matches each
		/// one with ReadFloat.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteFloat(stream, this.ScaleX);
			RecordHelper.WriteFloat(stream, this.ScaleY);
			RecordHelper.WriteFloat(stream, this.ShadowScaleX);
			RecordHelper.WriteFloat(stream, this.ShadowScaleY);
			RecordHelper.WriteFloat(stream, this.ShadowPosX);
			RecordHelper.WriteFloat(stream, this.ShadowPosY);
			RecordHelper.WriteFloat(stream, this.ShadowPosZ);
			RecordHelper.WriteFloat(stream, this.PosX);
			RecordHelper.WriteFloat(stream, this.PosY);
			RecordHelper.WriteFloat(stream, this.PosZ);
		}		
	
		/// <summary>
		/// The shadow position is read before the model position, mirroring Serialize; reading them
		/// the other way round would load each into the other's fields without any error.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.ScaleX = RecordHelper.ReadFloat(stream);
			this.ScaleY = RecordHelper.ReadFloat(stream);
			this.ShadowScaleX = RecordHelper.ReadFloat(stream);
			this.ShadowScaleY = RecordHelper.ReadFloat(stream);
			this.ShadowPosX = RecordHelper.ReadFloat(stream);
			this.ShadowPosY = RecordHelper.ReadFloat(stream);
			this.ShadowPosZ = RecordHelper.ReadFloat(stream);
			this.PosX = RecordHelper.ReadFloat(stream);
			this.PosY = RecordHelper.ReadFloat(stream);
			this.PosZ = RecordHelper.ReadFloat(stream);
		}
	}
}
