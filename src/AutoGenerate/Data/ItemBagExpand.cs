/*
 * Holds a bag expansion entry, a slot count and its price, copied from an item_bag_expand record
 * and streamed as two ints, Slots then Price.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[System.Serializable]
	public class ItemBagExpand : PropertyBase
	{
		public int Slots;
		
		public int Price;
		
		public void FillByDb(db_base data)
		{
			item_bag_expand sourceData = data as item_bag_expand;
			Slots = sourceData.Slots;
			Price = sourceData.Price;
		}

		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Slots);
			RecordHelper.WriteInt(stream, Price);
		}
		
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Slots = RecordHelper.ReadInt(stream);
			Price = RecordHelper.ReadInt(stream);
		}
	}
}
