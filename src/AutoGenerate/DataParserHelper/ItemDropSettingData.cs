/*
 * Loads item drop setting rows and exposes them as Data.ItemDropSetting entries looked up by Id.
 * FillDbData feeds db_manager, and WriteProperties copies its rows into ItemDropSettingList
 * through FillByDb. Serialize and DeSerialize round-trip that list.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ItemDropSettingData : DataBase
	{
		public DbClass.item_drop_setting_manager db_manager = new DbClass.item_drop_setting_manager();
		public List<Data.ItemDropSetting> ItemDropSettingList = new List<Data.ItemDropSetting>();
			
		public ItemDropSettingData()
		{
		}
			
		public ItemDropSettingData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// The foreach casts each element to item_drop_setting, so any other row type throws
			// InvalidCastException.
			foreach (DbClass.item_drop_setting item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			ItemDropSettingList.Clear();
			List<DbClass.item_drop_setting> dataList = db_manager.GetDataList();
			foreach (DbClass.item_drop_setting item in dataList) {
				Data.ItemDropSetting itemdropsetting = new Data.ItemDropSetting();
				itemdropsetting.FillByDb(item);
				ItemDropSettingList.Add(itemdropsetting);
			}
		}
	
		public Data.ItemDropSetting GetPropertyByKeyName(int key)
		{
			// Walks the list in order: key 5 returns the first entry whose Id is 5, or the default
			// value when no entry has it.
			Data.ItemDropSetting result = ItemDropSettingList.Find(delegate (Data.ItemDropSetting tmp) {
				return tmp.Id == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// Because the count is cast to short, the format carries at most 32767 entries.
			RecordHelper.WriteShort(stream, (short)ItemDropSettingList.Count);
			foreach (Data.ItemDropSetting data in ItemDropSettingList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// Each entry consumes its own bytes right after the count, so the stream must be
			// positioned at the start of this block.
			int count = (int)RecordHelper.ReadShort(stream);
			ItemDropSettingList = new List<Data.ItemDropSetting>();
			for (int i = 0; i < count; i++) {
				Data.ItemDropSetting data = new Data.ItemDropSetting();
				data.DeSerialize (stream);
				ItemDropSettingList.Add (data);
			}
		}
	}
}
