/*
 * Holds the scale, shadow and position floats for one level of a mana source, keyed by an int
 * Level. The values are filled from a db_mana_sourceSize row. The record is positional: Serialize
 * writes Level and then ten floats, and DeSerialize must read them back in that identical
 * sequence, so the field list and both methods change together.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class ManaSourceSizeProperty : PropertyBase
	{
										/// <summary>
										/// The only int in the record; it is read and written with
										/// the int helpers, and the rest use the float helpers.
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
										
        public ManaSourceSizeProperty()
		{
									}

        /// <summary>
        /// Requires a db_mana_sourceSize. Any other input makes the as cast null, and the Level
        /// read throws NullReferenceException.
        /// </summary>
        public void FillByDb(db_base data)
		{
			var db_data = data as db_mana_sourceSize;
							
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
            // Writes one int then ten floats; a new field placed here must be read at the same
            // position in DeSerialize.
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
            // Reads follow the write order exactly. A mismatch would shift values between fields,
            // not fail.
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
