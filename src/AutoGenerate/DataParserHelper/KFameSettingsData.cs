/*
 * Builds the KFameSettings table. FillDbData stores db_KFame rows in db_manager, and
 * WriteProperties converts each row through FillByDb into KFameSettingsList. GetPropertyByKeyName
 * searches by ID, and Serialize and DeSerialize carry the list as a short count plus entries.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class KFameSettingsData : DataBase
	{
		public DbClass.db_KFame_manager db_manager = new DbClass.db_KFame_manager();
		public List<Data.KFameSettings> KFameSettingsList = new List<Data.KFameSettings>();
			
		public KFameSettingsData()
		{
		}
			
		public KFameSettingsData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// The foreach casts every element to db_KFame, so a foreign row type throws
			// InvalidCastException.
			foreach (DbClass.db_KFame item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Rebuilt in full on each call, so the list reflects db_manager at the time of the
			// latest call.
			KFameSettingsList.Clear();
			List<DbClass.db_KFame> dataList = db_manager.GetDataList();
			foreach (DbClass.db_KFame item in dataList) {
				Data.KFameSettings kfamesettings = new Data.KFameSettings();
				kfamesettings.FillByDb(item);
				KFameSettingsList.Add(kfamesettings);
			}
		}
	
		public Data.KFameSettings GetPropertyByKeyName(int key)
		{
			// A linear scan that returns the first entry whose ID equals key, or the default value
			// when none does.
			Data.KFameSettings result = KFameSettingsList.Find(delegate (Data.KFameSettings tmp) {
				return tmp.ID == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// Casting the count to short bounds the format at 32767 entries.
			RecordHelper.WriteShort(stream, (short)KFameSettingsList.Count);
			foreach (Data.KFameSettings data in KFameSettingsList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// Assigning a new list leaves any earlier reference holding the old entries.
			int count = (int)RecordHelper.ReadShort(stream);
			KFameSettingsList = new List<Data.KFameSettings>();
			for (int i = 0; i < count; i++) {
				Data.KFameSettings data = new Data.KFameSettings();
				data.DeSerialize (stream);
				KFameSettingsList.Add (data);
			}
		}
	}
}
