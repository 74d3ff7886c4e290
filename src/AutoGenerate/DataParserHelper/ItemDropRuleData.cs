/*
 * Turns item drop rule rows into Data.ItemDropRule entries and writes them out as bytes. Rows
 * arrive through FillDbData into db_manager, and WriteProperties must run after that to fill
 * ItemDropRuleList. GetPropertyByKeyName searches that list and Serialize writes it.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ItemDropRuleData : DataBase
	{
		public DbClass.item_drop_rule_manager db_manager = new DbClass.item_drop_rule_manager();
		public List<Data.ItemDropRule> ItemDropRuleList = new List<Data.ItemDropRule>();
			
		public ItemDropRuleData()
		{
		}
			
		public ItemDropRuleData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// Each element is cast to item_drop_rule, so a mismatched row type throws.
			foreach (DbClass.item_drop_rule item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Rebuilds from scratch, so rows added to db_manager after the last call show up only
			// when this runs again.
			ItemDropRuleList.Clear();
			List<DbClass.item_drop_rule> dataList = db_manager.GetDataList();
			foreach (DbClass.item_drop_rule item in dataList) {
				Data.ItemDropRule itemdroprule = new Data.ItemDropRule();
				itemdroprule.FillByDb(item);
				ItemDropRuleList.Add(itemdroprule);
			}
		}
	
		public Data.ItemDropRule GetPropertyByKeyName(int key)
		{
			// A linear scan by ID that returns the first hit, or the default value if there is
			// none.
			Data.ItemDropRule result = ItemDropRuleList.Find(delegate (Data.ItemDropRule tmp) {
				return tmp.ID == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// Layout is a short count, then each rule's own serialized form in list order.
			RecordHelper.WriteShort(stream, (short)ItemDropRuleList.Count);
			foreach (Data.ItemDropRule data in ItemDropRuleList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			int count = (int)RecordHelper.ReadShort(stream);
			// A fresh list is assigned, so any reference still held to the old list keeps its
			// previous contents.
			ItemDropRuleList = new List<Data.ItemDropRule>();
			for (int i = 0; i < count; i++) {
				Data.ItemDropRule data = new Data.ItemDropRule();
				data.DeSerialize (stream);
				ItemDropRuleList.Add (data);
			}
		}
	}
}
