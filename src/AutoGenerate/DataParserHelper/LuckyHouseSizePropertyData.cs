/*
 * Holds lucky house size rows, looked up by Level. FillDbData collects db_lucky_houseSize rows in
 * db_manager, and WriteProperties turns each into a Data.LuckyHouseSizeProperty through FillByDb.
 * Serialize writes the resulting list as a short count followed by entries, and DeSerialize reads
 * that layout back into a new list.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class LuckyHouseSizePropertyData : DataBase
	{
		public DbClass.db_lucky_houseSize_manager db_manager = new DbClass.db_lucky_houseSize_manager();
		public List<Data.LuckyHouseSizeProperty> LuckyHouseSizePropertyList = new List<Data.LuckyHouseSizeProperty>();
			
		public LuckyHouseSizePropertyData()
		{
		}
			
		public LuckyHouseSizePropertyData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// Each element is cast to db_lucky_houseSize, so any other row type throws
			// InvalidCastException during the loop.
			foreach (DbClass.db_lucky_houseSize item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// The list is rebuilt from scratch each time, so it mirrors db_manager's rows as of
			// this call.
			LuckyHouseSizePropertyList.Clear();
			List<DbClass.db_lucky_houseSize> dataList = db_manager.GetDataList();
			foreach (DbClass.db_lucky_houseSize item in dataList) {
				Data.LuckyHouseSizeProperty luckyhousesizeproperty = new Data.LuckyHouseSizeProperty();
				luckyhousesizeproperty.FillByDb(item);
				LuckyHouseSizePropertyList.Add(luckyhousesizeproperty);
			}
		}
	
		public Data.LuckyHouseSizeProperty GetPropertyByKeyName(int key)
		{
			// A linear scan on Level: the first entry whose Level equals key is returned, and the
			// default value is returned when none equals it.
			Data.LuckyHouseSizeProperty result = LuckyHouseSizePropertyList.Find(delegate (Data.LuckyHouseSizeProperty tmp) {
				return tmp.Level == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// Casting the count to short caps the format at 32767 entries.
			RecordHelper.WriteShort(stream, (short)LuckyHouseSizePropertyList.Count);
			foreach (Data.LuckyHouseSizeProperty data in LuckyHouseSizePropertyList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// A new list replaces the old one, so references held elsewhere still see the previous
			// entries.
			int count = (int)RecordHelper.ReadShort(stream);
			LuckyHouseSizePropertyList = new List<Data.LuckyHouseSizeProperty>();
			for (int i = 0; i < count; i++) {
				Data.LuckyHouseSizeProperty data = new Data.LuckyHouseSizeProperty();
				data.DeSerialize (stream);
				LuckyHouseSizePropertyList.Add (data);
			}
		}
	}
}
