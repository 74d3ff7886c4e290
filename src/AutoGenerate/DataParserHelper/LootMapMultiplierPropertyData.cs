/*
 * Stores loot map multiplier rows and serves them by ID. FillDbData hands db_LootMapMultiplier
 * rows to db_manager, and WriteProperties later converts them into LootMapMultiplierPropertyList.
 * Lookups and serialization see data only after that conversion has run. Serialize writes a short
 * count plus entries, and DeSerialize rebuilds the list from that layout.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class LootMapMultiplierPropertyData : DataBase
	{
		public DbClass.db_LootMapMultiplier_manager db_manager = new DbClass.db_LootMapMultiplier_manager();
		public List<Data.LootMapMultiplierProperty> LootMapMultiplierPropertyList = new List<Data.LootMapMultiplierProperty>();
			
		public LootMapMultiplierPropertyData()
		{
		}
			
		public LootMapMultiplierPropertyData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// The foreach casts each element to db_LootMapMultiplier, so a row of any other type
			// throws InvalidCastException.
			foreach (DbClass.db_LootMapMultiplier item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing first keeps repeated calls from appending a second copy of every row.
			LootMapMultiplierPropertyList.Clear();
			List<DbClass.db_LootMapMultiplier> dataList = db_manager.GetDataList();
			foreach (DbClass.db_LootMapMultiplier item in dataList) {
				Data.LootMapMultiplierProperty lootmapmultiplierproperty = new Data.LootMapMultiplierProperty();
				lootmapmultiplierproperty.FillByDb(item);
				LootMapMultiplierPropertyList.Add(lootmapmultiplierproperty);
			}
		}
	
		public Data.LootMapMultiplierProperty GetPropertyByKeyName(int key)
		{
			// A linear search over the list: key 3 returns the first entry whose ID is 3, or the
			// default value when there is none.
			Data.LootMapMultiplierProperty result = LootMapMultiplierPropertyList.Find(delegate (Data.LootMapMultiplierProperty tmp) {
				return tmp.ID == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The count is narrowed to short, which bounds the format at 32767 entries.
			RecordHelper.WriteShort(stream, (short)LootMapMultiplierPropertyList.Count);
			foreach (Data.LootMapMultiplierProperty data in LootMapMultiplierPropertyList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// Replaces the list object instead of clearing it; references to the old list keep
			// their old contents, and a negative count gives an empty list.
			int count = (int)RecordHelper.ReadShort(stream);
			LootMapMultiplierPropertyList = new List<Data.LootMapMultiplierProperty>();
			for (int i = 0; i < count; i++) {
				Data.LootMapMultiplierProperty data = new Data.LootMapMultiplierProperty();
				data.DeSerialize (stream);
				LootMapMultiplierPropertyList.Add (data);
			}
		}
	}
}
