/*
 * Holds rarity interval rows, keyed by MainLv. Raw item_rarity_interval rows enter db_manager
 * through FillDbData, and WriteProperties turns them into ItemRarityIntervalList. Serialize writes
 * that list as a short count followed by entries, and DeSerialize rebuilds it from the same
 * layout.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ItemRarityIntervalData : DataBase
	{
		public DbClass.item_rarity_interval_manager db_manager = new DbClass.item_rarity_interval_manager();
		public List<Data.ItemRarityInterval> ItemRarityIntervalList = new List<Data.ItemRarityInterval>();
			
		public ItemRarityIntervalData()
		{
		}
			
		public ItemRarityIntervalData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// A row of any type other than item_rarity_interval makes the cast in the foreach
			// throw.
			foreach (DbClass.item_rarity_interval item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing first lets this run repeatedly without duplicating entries.
			ItemRarityIntervalList.Clear();
			List<DbClass.item_rarity_interval> dataList = db_manager.GetDataList();
			foreach (DbClass.item_rarity_interval item in dataList) {
				Data.ItemRarityInterval itemrarityinterval = new Data.ItemRarityInterval();
				itemrarityinterval.FillByDb(item);
				ItemRarityIntervalList.Add(itemrarityinterval);
			}
		}
	
		public Data.ItemRarityInterval GetPropertyByKeyName(int key)
		{
			// Exact equality only: key 10 returns the first entry whose MainLv is 10. A level
			// falling between stored rows matches nothing and returns the default value.
			Data.ItemRarityInterval result = ItemRarityIntervalList.Find(delegate (Data.ItemRarityInterval tmp) {
				return tmp.MainLv == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The count is cast to short, so only up to 32767 entries fit.
			RecordHelper.WriteShort(stream, (short)ItemRarityIntervalList.Count);
			foreach (Data.ItemRarityInterval data in ItemRarityIntervalList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// Replaces the list object; a negative count leaves it empty.
			int count = (int)RecordHelper.ReadShort(stream);
			ItemRarityIntervalList = new List<Data.ItemRarityInterval>();
			for (int i = 0; i < count; i++) {
				Data.ItemRarityInterval data = new Data.ItemRarityInterval();
				data.DeSerialize (stream);
				ItemRarityIntervalList.Add (data);
			}
		}
	}
}
