/*
 * Holds one equipment drop setting row of seven integers. FillByDb copies them from a
 * db_equip_drop_setting record, and the stream methods write and read them as ints in declaration
 * order. A value's position in the stream is all that identifies it. Adding, removing or
 * reordering a field therefore needs the same change in both Serialize and DeSerialize, and it
 * makes earlier written data unreadable.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class EquipDropSetting : PropertyBase
	{
        public Int32 ID;
        public Int32 RateLuckMax;
        public Int32 LevelRange;
        public Int32 RangeBUpMax;
        public Int32 RangeBDownMin;
        public Int32 RangeCAdjust;
        public Int32 LevelLimitMax;
		public EquipDropSetting()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			// A record of any other type makes this cast null, and the next line then throws.
			var tempItem = data as AutoGenerate.DbClass.db_equip_drop_setting;
            ID = tempItem.ID;
            RateLuckMax = tempItem.RateLuckMax;
            LevelRange = tempItem.LevelRange;
            RangeBUpMax = tempItem.RangeBUpMax;
            RangeBDownMin = tempItem.RangeBDownMin;
            RangeCAdjust = tempItem.RangeCAdjust;
            LevelLimitMax = tempItem.LevelLimitMax;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteInt(stream, RateLuckMax);
			RecordHelper.WriteInt(stream, LevelRange);
			RecordHelper.WriteInt(stream, RangeBUpMax);
			RecordHelper.WriteInt(stream, RangeBDownMin);
			RecordHelper.WriteInt(stream, RangeCAdjust);
			RecordHelper.WriteInt(stream, LevelLimitMax);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			ID = RecordHelper.ReadInt(stream);
			RateLuckMax = RecordHelper.ReadInt(stream);
			LevelRange = RecordHelper.ReadInt(stream);
			RangeBUpMax = RecordHelper.ReadInt(stream);
			RangeBDownMin = RecordHelper.ReadInt(stream);
			RangeCAdjust = RecordHelper.ReadInt(stream);
			LevelLimitMax = RecordHelper.ReadInt(stream);
		}
	}
}
