/*
 * Carries a level number and ten float values for scale, shadow scale, shadow position and
 * position, filled from a db_shrineSize row. Serialize writes the int Level first and then the
 * floats in declaration order. DeSerialize reads exactly the same sequence back, so the two lists
 * must change together. The class keeps no state beyond its public fields and has no encoded
 * members.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class ShrineSizeProperty : PropertyBase
	{
		public ShrineSizeProperty () 
		{
		}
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
		/// Writes eleven values: one int, then ten floats. Inserting a field in only one of the two
		/// methods shifts every later value on read.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Level );
			RecordHelper.WriteFloat( stream, this.ScaleX );
			RecordHelper.WriteFloat( stream, this.ScaleY );
			RecordHelper.WriteFloat( stream, this.ShadowScaleX );
			RecordHelper.WriteFloat( stream, this.ShadowScaleY );
			RecordHelper.WriteFloat( stream, this.ShadowPosX );
			RecordHelper.WriteFloat( stream, this.ShadowPosY );
			RecordHelper.WriteFloat( stream, this.ShadowPosZ );
			RecordHelper.WriteFloat( stream, this.PosX );
			RecordHelper.WriteFloat( stream, this.PosY );
			RecordHelper.WriteFloat( stream, this.PosZ );
		}

		/// <summary>
		/// Assumes the stream is positioned at the start of a record written by Serialize above.
		/// </summary>
		override public void DeSerialize( MemoryStream stream )
		{
			this.Level = RecordHelper.ReadInt( stream );
			this.ScaleX = RecordHelper.ReadFloat( stream );
			this.ScaleY = RecordHelper.ReadFloat( stream );
			this.ShadowScaleX = RecordHelper.ReadFloat( stream );
			this.ShadowScaleY = RecordHelper.ReadFloat( stream );
			this.ShadowPosX = RecordHelper.ReadFloat( stream );
			this.ShadowPosY = RecordHelper.ReadFloat( stream );
			this.ShadowPosZ = RecordHelper.ReadFloat( stream );
			this.PosX = RecordHelper.ReadFloat( stream );
			this.PosY = RecordHelper.ReadFloat( stream );
			this.PosZ = RecordHelper.ReadFloat( stream );
		}
		
		/// <summary>
		/// data must be a db_shrineSize; any other type makes the first cast throw before any field
		/// is set.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_shrineSize)data).Level;
			this.ScaleX = ((db_shrineSize)data).ScaleX;
			this.ScaleY = ((db_shrineSize)data).ScaleY;
			this.ShadowScaleX = ((db_shrineSize)data).ShadowScaleX;
			this.ShadowScaleY = ((db_shrineSize)data).ShadowScaleY;
			this.ShadowPosX = ((db_shrineSize)data).ShadowPosX;
			this.ShadowPosY = ((db_shrineSize)data).ShadowPosY;
			this.ShadowPosZ = ((db_shrineSize)data).ShadowPosZ;
			this.PosX = ((db_shrineSize)data).PosX;
			this.PosY = ((db_shrineSize)data).PosY;
			this.PosZ = ((db_shrineSize)data).PosZ;
		}
	}
}
