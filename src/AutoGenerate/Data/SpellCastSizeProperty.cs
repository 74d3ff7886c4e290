/*
 * Carries a level number and ten floats describing scale, shadow scale, shadow position and
 * position, copied from a db_spell_castSize row. Serialize writes Level as an int and then the
 * floats in declaration order. DeSerialize reads the same eleven values in the same order. The
 * class keeps no state beyond its public fields.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class SpellCastSizeProperty : PropertyBase
	{
		public SpellCastSizeProperty () 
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
		/// The stream holds no field tags, so the order here is the only thing that ties each value
		/// to its field on read.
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
		/// Each read takes the next value from the stream's current position, so the stream must
		/// start at a record written by Serialize.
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
		/// data must be a db_spell_castSize, or the first cast throws and no field changes.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_spell_castSize)data).Level;
			this.ScaleX = ((db_spell_castSize)data).ScaleX;
			this.ScaleY = ((db_spell_castSize)data).ScaleY;
			this.ShadowScaleX = ((db_spell_castSize)data).ShadowScaleX;
			this.ShadowScaleY = ((db_spell_castSize)data).ShadowScaleY;
			this.ShadowPosX = ((db_spell_castSize)data).ShadowPosX;
			this.ShadowPosY = ((db_spell_castSize)data).ShadowPosY;
			this.ShadowPosZ = ((db_spell_castSize)data).ShadowPosZ;
			this.PosX = ((db_spell_castSize)data).PosX;
			this.PosY = ((db_spell_castSize)data).PosY;
			this.PosZ = ((db_spell_castSize)data).PosZ;
		}
	}
}
