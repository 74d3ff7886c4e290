/*
 * Holds the per-level sizing values for the gold mine: scale, shadow scale, shadow position and
 * position. FillByDb copies a db_gold_mineSize record field by field. Serialize writes Level as an
 * Int32 followed by ten floats, and DeSerialize reads the same eleven values back in the same
 * order. Nothing in the stream names the fields, so the order in both methods is the whole format.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GoldMineSizeProperty : PropertyBase
    {
        /// <summary>
        /// 等级
        /// </summary>
        public Int32 Level;
        /// <summary>
        /// 缩放x
        /// </summary>
        public Single ScaleX;
        /// <summary>
        /// 缩放y
        /// </summary>
        public Single ScaleY;
        /// <summary>
        /// Shadow缩放x
        /// </summary>
        public Single ShadowScaleX;
        /// <summary>
        /// Shadow缩放y
        /// </summary>
        public Single ShadowScaleY;
        /// <summary>
        /// Shadow位置x
        /// </summary>
        public Single ShadowPosX;
        /// <summary>
        /// Shadow位置y
        /// </summary>
        public Single ShadowPosY;
        /// <summary>
        /// Shadow位置z
        /// </summary>
        public Single ShadowPosZ;
        /// <summary>
        /// 位置x
        /// </summary>
        public Single PosX;
        /// <summary>
        /// 位置y
        /// </summary>
        public Single PosY;
        /// <summary>
        /// 位置z
        /// </summary>
        public Single PosZ;

        public GoldMineSizeProperty()
        {
        }

        /// <summary>
        /// The argument must be a db_gold_mineSize. The as cast gives null for any other type, and
        /// the next line throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_gold_mineSize;
            Level = dbInfo.Level;
            ScaleX = dbInfo.ScaleX;
            ScaleY = dbInfo.ScaleY;
            ShadowScaleX = dbInfo.ShadowScaleX;
            ShadowScaleY = dbInfo.ShadowScaleY;
            ShadowPosX = dbInfo.ShadowPosX;
            ShadowPosY = dbInfo.ShadowPosY;
            ShadowPosZ = dbInfo.ShadowPosZ;
            PosX = dbInfo.PosX;
            PosY = dbInfo.PosY;
            PosZ = dbInfo.PosZ;
        }

        /// <summary>
        /// The order is Level, scale X and Y, shadow scale X and Y, shadow position X, Y and Z,
        /// then position X, Y and Z. DeSerialize depends on exactly this sequence.
        /// </summary>
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Level);
            // Every value after Level is a float. Changing one Write call's type without the
            // matching Read change misaligns every later value.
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
        /// No count or tag is stored, so all eleven values must be present. A record written with a
        /// different field list cannot be read here.
        /// </summary>
        public override void DeSerialize(MemoryStream stream)
        {
            // Level is the only integer in the record.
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
