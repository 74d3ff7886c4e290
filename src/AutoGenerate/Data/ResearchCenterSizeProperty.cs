/*
 * Holds the per-level scale and offset values for the research center's base, shadow and effect,
 * copied from a db_research_centerSize record. Every value is a plain field. Serialize writes
 * Level as an int and then the ten floats in declaration order, and DeSerialize reads them back in
 * the same order. Because the floats form one uniform sequence, swapping two float lines on one
 * side only would raise no error but would quietly exchange the two values.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class ResearchCenterSizeProperty : PropertyBase
	{
		/// <summary>
		/// 【int】等级
		/// </summary>
		public int Level;		
		/// <summary>
		/// 【float】基础SCALE-X
		/// </summary>
		public float ScaleX;		
		/// <summary>
		/// 【float】基础SCALE-Y
		/// </summary>
		public float ScaleY;		
		/// <summary>
		/// 【float】阴影SCALE-X
		/// </summary>
		public float ShadowScaleX;		
		/// <summary>
		/// 【float】阴影SCALE-Y
		/// </summary>
		public float ShadowScaleY;		
		/// <summary>
		/// 【float】阴影位置偏移值-X
		/// </summary>
		public float ShadowPosX;		
		/// <summary>
		/// 【float】阴影位置偏移值-Y
		/// </summary>
		public float ShadowPosY;		
		/// <summary>
		/// 【float】阴影位置偏移值-Z
		/// </summary>
		public float ShadowPosZ;		
		/// <summary>
		/// 【float】特效位置偏移值-X
		/// </summary>
		public float PosX;		
		/// <summary>
		/// 【float】特效位置偏移值-Y
		/// </summary>
		public float PosY;		
		/// <summary>
		/// 【float】特效位置偏移值-Z
		/// </summary>
		public float PosZ;		
		public ResearchCenterSizeProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			// A record that is not a db_research_centerSize leaves dbInfo null, and the next line
			// throws.
			db_research_centerSize dbInfo = data as db_research_centerSize;
			this.Level = dbInfo.Level;
			this.ScaleX = dbInfo.ScaleX;
			this.ScaleY = dbInfo.ScaleY;
			this.ShadowScaleX = dbInfo.ShadowScaleX;
			this.ShadowScaleY = dbInfo.ShadowScaleY;
			this.ShadowPosX = dbInfo.ShadowPosX;
			this.ShadowPosY = dbInfo.ShadowPosY;
			this.ShadowPosZ = dbInfo.ShadowPosZ;
			this.PosX = dbInfo.PosX;
			this.PosY = dbInfo.PosY;
			this.PosZ = dbInfo.PosZ;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			RecordHelper.WriteFloat(stream,this.ScaleX);
			RecordHelper.WriteFloat(stream,this.ScaleY);
			RecordHelper.WriteFloat(stream,this.ShadowScaleX);
			RecordHelper.WriteFloat(stream,this.ShadowScaleY);
			// The shadow position triple sits between the shadow scale pair and the effect
			// position triple, and DeSerialize keeps the same placement.
			RecordHelper.WriteFloat(stream,this.ShadowPosX);
			RecordHelper.WriteFloat(stream,this.ShadowPosY);
			RecordHelper.WriteFloat(stream,this.ShadowPosZ);
			RecordHelper.WriteFloat(stream,this.PosX);
			RecordHelper.WriteFloat(stream,this.PosY);
			RecordHelper.WriteFloat(stream,this.PosZ);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// Level is the only int and is read first. For example, a stream written for level 2
			// yields Level 2, then ScaleX, ScaleY and the rest in turn through PosZ.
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
