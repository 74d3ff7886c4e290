/*
 * Caches IAP config rows. FillDbData gathers raw rows in db_manager, and WriteProperties converts
 * them into IAPConfigList. Serialize and DeSerialize move that list through a stream as a short
 * count followed by each entry's own bytes.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class IAPConfigData : DataBase
	{
		public DbClass.db_iap_config_manager db_manager = new DbClass.db_iap_config_manager();
		public List<Data.IAPConfig> IAPConfigList = new List<Data.IAPConfig>();
			
		public IAPConfigData()
		{
		}
			
		public IAPConfigData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// Every element is cast to db_iap_config, so a row of any other type makes the foreach
			// throw InvalidCastException.
			foreach (DbClass.db_iap_config item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing first means repeated calls rebuild the list instead of appending
			// duplicates.
			IAPConfigList.Clear();
			List<DbClass.db_iap_config> dataList = db_manager.GetDataList();
			foreach (DbClass.db_iap_config item in dataList) {
				Data.IAPConfig iapconfig = new Data.IAPConfig();
				iapconfig.FillByDb(item);
				IAPConfigList.Add(iapconfig);
			}
		}
	
		public Data.IAPConfig GetPropertyByKeyName(string key)
		{
			// A linear scan on the string type_id that returns the first match, or the type's
			// default value when nothing matches.
			Data.IAPConfig result = IAPConfigList.Find(delegate (Data.IAPConfig tmp) {
				return tmp.type_id == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)IAPConfigList.Count);
			foreach (Data.IAPConfig data in IAPConfigList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			int count = (int)RecordHelper.ReadShort(stream);
			// The old list is replaced rather than cleared, and a negative count leaves the new
			// list empty.
			IAPConfigList = new List<Data.IAPConfig>();
			for (int i = 0; i < count; i++) {
				Data.IAPConfig data = new Data.IAPConfig();
				data.DeSerialize (stream);
				IAPConfigList.Add (data);
			}
		}
	}
}
