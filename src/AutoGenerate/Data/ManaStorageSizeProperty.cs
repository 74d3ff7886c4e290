/*
 * Holds the scale, shadow and position values of one mana storage level, copied from a
 * db_mana_storageSize row. Serialize and DeSerialize turn them into and out of a MemoryStream as a
 * positional record of one int followed by ten floats. Because nothing in the stream marks which
 * value is which, the write order and the read order are the whole format.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class ManaStorageSizeProperty : PropertyBase
	{
										/// <summary>
										/// The only int in the record; the other ten members are
										/// floats.
										/// </summary>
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
										
        public ManaStorageSizeProperty()
		{
									}

        /// <summary>
        /// Needs a db_mana_storageSize. The as cast turns any other input into null, and the Level
        /// read then throws NullReferenceException.
        /// </summary>
        public void FillByDb(db_base data)
		{
			var db_data = data as db_mana_storageSize;
							
									this.Level = db_data.Level;
										ScaleX = db_data.ScaleX;
										ScaleY = db_data.ScaleY;
										ShadowScaleX = db_data.ShadowScaleX;
										ShadowScaleY = db_data.ShadowScaleY;
										ShadowPosX = db_data.ShadowPosX;
										ShadowPosY = db_data.ShadowPosY;
										ShadowPosZ = db_data.ShadowPosZ;
										PosX = db_data.PosX;
										PosY = db_data.PosY;
										PosZ = db_data.PosZ;
													}

        public override void Serialize(MemoryStream stream)
        {
            // Level, the two scales, the two shadow scales, the shadow position and then the
            // position, in that sequence. DeSerialize depends on the same sequence.
            RecordHelper.WriteInt(stream, this.Level);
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
            // Reads mirror the writes one for one. Inserting a read without a matching write would
            // consume the next field's bytes.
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
