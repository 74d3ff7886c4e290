/*
 * Holds lucky house rows keyed by Level. FillDbData fills db_manager with db_lucky_house rows, and
 * WriteProperties converts them into LuckyHousePropertyList, which is the list
 * GetPropertyByKeyName searches. Serialize and DeSerialize move that list as a short count
 * followed by entries.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class LuckyHousePropertyData : DataBase
	{
		public DbClass.db_lucky_house_manager db_manager = new DbClass.db_lucky_house_manager();
		public List<Data.LuckyHouseProperty> LuckyHousePropertyList = new List<Data.LuckyHouseProperty>();
			
		public LuckyHousePropertyData()
		{
		}
			
		public LuckyHousePropertyData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// A row that is not a db_lucky_house makes the foreach cast throw
			// InvalidCastException.
			foreach (DbClass.db_lucky_house item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing before refilling keeps one entry per stored row, even across repeated
			// calls.
			LuckyHousePropertyList.Clear();
			List<DbClass.db_lucky_house> dataList = db_manager.GetDataList();
			foreach (DbClass.db_lucky_house item in dataList) {
				Data.LuckyHouseProperty luckyhouseproperty = new Data.LuckyHouseProperty();
				luckyhouseproperty.FillByDb(item);
				LuckyHousePropertyList.Add(luckyhouseproperty);
			}
		}
	
		public Data.LuckyHouseProperty GetPropertyByKeyName(int key)
		{
			// Matches on Level with exact equality: key 4 returns the first entry whose Level is
			// 4. If several entries share a level, only the first is reachable, and no match
			// returns the default value.
			Data.LuckyHouseProperty result = LuckyHousePropertyList.Find(delegate (Data.LuckyHouseProperty tmp) {
				return tmp.Level == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The short count limits the stream to 32767 entries.
			RecordHelper.WriteShort(stream, (short)LuckyHousePropertyList.Count);
			foreach (Data.LuckyHouseProperty data in LuckyHousePropertyList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// A fresh list is assigned, and a negative count leaves it empty.
			int count = (int)RecordHelper.ReadShort(stream);
			LuckyHousePropertyList = new List<Data.LuckyHouseProperty>();
			for (int i = 0; i < count; i++) {
				Data.LuckyHouseProperty data = new Data.LuckyHouseProperty();
				data.DeSerialize (stream);
				LuckyHousePropertyList.Add (data);
			}
		}
	}
}
