/*
 * Manages item property records: the raw item_property rows collected by FillDbData, the
 * Data.ItemProperty list that WriteProperties derives from them, a lookup by Id, and a binary form
 * of the list written as a count plus entries.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ItemPropertyData : DataBase
	{
		public DbClass.item_property_manager db_manager = new DbClass.item_property_manager();
		public List<Data.ItemProperty> ItemPropertyList = new List<Data.ItemProperty>();
			
		public ItemPropertyData()
		{
		}
			
		public ItemPropertyData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// Every element must be an item_property, or the foreach cast throws.
			foreach (DbClass.item_property item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing before refilling keeps the list matching db_manager's current rows with no
			// duplicates.
			this.ItemPropertyList.Clear();
			List<DbClass.item_property> dataList = db_manager.GetDataList();
			foreach (DbClass.item_property item in dataList) {
				Data.ItemProperty itemproperty = new Data.ItemProperty();
				itemproperty.FillByDb(item);
				this.ItemPropertyList.Add(itemproperty);
			}
		}
	
		public Data.ItemProperty GetPropertyByKeyName(int key)
		{
			// Finds the first entry with a matching Id by linear search, returning the default
			// value when none is found.
			Data.ItemProperty result = this.ItemPropertyList.Find(delegate (Data.ItemProperty tmp) {
				return tmp.Id == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The short count limits the stream format to 32767 entries.
			RecordHelper.WriteShort(stream, (short)this.ItemPropertyList.Count);
			foreach (Data.ItemProperty data in this.ItemPropertyList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			int count = (int)RecordHelper.ReadShort(stream);
			// A new list is assigned, and a negative count read from the stream yields an empty
			// list.
			this.ItemPropertyList = new List<Data.ItemProperty>();
			for (int i = 0; i < count; i++) {
				Data.ItemProperty data = new Data.ItemProperty();
				data.DeSerialize (stream);
				this.ItemPropertyList.Add (data);
			}
		}
	}
}
