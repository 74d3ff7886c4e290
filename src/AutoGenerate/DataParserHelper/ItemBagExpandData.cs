/*
 * Keeps bag-expansion data in two forms: raw item_bag_expand rows, which FillDbData adds to
 * db_manager, and Data.ItemBagExpand entries, which WriteProperties builds from those rows.
 * Serialize and DeSerialize touch only ItemBagExpandList.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ItemBagExpandData : DataBase
	{
		public DbClass.item_bag_expand_manager db_manager = new DbClass.item_bag_expand_manager();
		public List<Data.ItemBagExpand> ItemBagExpandList = new List<Data.ItemBagExpand>();
			
		public ItemBagExpandData()
		{
		}
			
		public ItemBagExpandData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// A row that is not an item_bag_expand makes the foreach cast throw
			// InvalidCastException.
			foreach (DbClass.item_bag_expand item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			ItemBagExpandList.Clear();
			List<DbClass.item_bag_expand> dataList = db_manager.GetDataList();
			foreach (DbClass.item_bag_expand item in dataList) {
				Data.ItemBagExpand itembagexpand = new Data.ItemBagExpand();
				itembagexpand.FillByDb(item);
				ItemBagExpandList.Add(itembagexpand);
			}
		}
	
		public Data.ItemBagExpand GetPropertyByKeyName(int key)
		{
			// Matches on Slots, not an id. When several entries share a Slots value, only the
			// first in list order is returned, and no match gives the default value.
			Data.ItemBagExpand result = ItemBagExpandList.Find(delegate (Data.ItemBagExpand tmp) {
				return tmp.Slots == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The count is written as a short ahead of the entries, which caps the format at 32767
			// entries. DeSerialize reads back this same layout.
			RecordHelper.WriteShort(stream, (short)ItemBagExpandList.Count);
			foreach (Data.ItemBagExpand data in ItemBagExpandList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			int count = (int)RecordHelper.ReadShort(stream);
			ItemBagExpandList = new List<Data.ItemBagExpand>();
			for (int i = 0; i < count; i++) {
				Data.ItemBagExpand data = new Data.ItemBagExpand();
				data.DeSerialize (stream);
				ItemBagExpandList.Add (data);
			}
		}
	}
}
