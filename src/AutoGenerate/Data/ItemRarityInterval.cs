/*
 * Copies the three ints of an item_rarity_interval record and writes or reads them as three
 * consecutive ints in the order MainLv, MinValue, MaxValue.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;

	[Serializable]
	public class ItemRarityInterval : PropertyBase
	{
		public int MainLv;
		public int MinValue;
		public int MaxValue;

		public void FillByDb(db_base data)
		{
			// A record of another type makes realData null, and the first read below then throws.
			item_rarity_interval realData = data as AutoGenerate.DbClass.item_rarity_interval;
			MainLv = realData.MainLv;
			MinValue = realData.MinValue;
			MaxValue = realData.MaxValue;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, MainLv);
			RecordHelper.WriteInt(stream, MinValue);
			RecordHelper.WriteInt(stream, MaxValue);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			MainLv = RecordHelper.ReadInt(stream);
			MinValue = RecordHelper.ReadInt(stream);
			MaxValue = RecordHelper.ReadInt(stream);
		}
	}
}
