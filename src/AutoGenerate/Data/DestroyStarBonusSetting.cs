/*
 * Holds one star-destroy bonus row. FillByDb copies it from a db_destroy_star_bonus record, and
 * Serialize writes it to a stream as an int followed by a float. DeSerialize must read the values
 * back in that same order.
 */
using System;
using System.IO;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class DestroyStarBonusSetting : PropertyBase
	{
        public Int32 StartNum;
        public Single BounsPercent;
		public DestroyStarBonusSetting()
		{
		}

		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			var tempItem = data as AutoGenerate.DbClass.db_destroy_star_bonus;
            StartNum = tempItem.StartNum;
            BounsPercent = tempItem.BounsPercent;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, StartNum);
			RecordHelper.WriteFloat(stream, BounsPercent);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			StartNum = RecordHelper.ReadInt(stream);
			BounsPercent = RecordHelper.ReadFloat(stream);
		}
	}
}
