/*
 * Holds one alliance center size row: an int Level followed by ten floats for model scale, shadow
 * scale, shadow position and model position. FillByDb copies them from a db_alliance_centerSize
 * object. Serialize and DeSerialize write and read them in declaration order, so the stream is one
 * int followed by ten floats.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AllianceCenterSizeProperty : PropertyBase
    {
        //Level
        public int Level;
        //模型大小
        public float ScaleX;
        /// <summary>
        /// The model and shadow carry only X and Y scales, while both positions carry X, Y and Z.
        /// </summary>
        public float ScaleY;
        //阴影大小
        public float ShadowScaleX;
        public float ShadowScaleY;
        //阴影位置
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        //模型位置
        public float PosX;
        public float PosY;
        public float PosZ;

        public void FillByDb(db_base data)
        {
            // data must be a db_alliance_centerSize. Otherwise src is null and the first copy
            // throws NullReferenceException.
            db_alliance_centerSize src = data as db_alliance_centerSize;
            
			Level = src.Level;
			ScaleX = src.ScaleX;
			ScaleY = src.ScaleY;
			ShadowScaleX = src.ShadowScaleX;
			ShadowScaleY = src.ShadowScaleY;
			ShadowPosX = src.ShadowPosX;
			ShadowPosY = src.ShadowPosY;
			ShadowPosZ = src.ShadowPosZ;
			PosX = src.PosX;
			PosY = src.PosY;
			PosZ = src.PosZ;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Level);
            // After Level every value is a float. A new field must be added to both stream methods
            // at the same position, with matching Write and Read calls.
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
