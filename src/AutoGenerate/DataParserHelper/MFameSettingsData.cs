/*
 * Builds the MFameSettings table. FillDbData stores db_mFame rows in db_manager, and
 * WriteProperties converts them into MFameSettingsList through FillByDb. GetPropertyByKeyName
 * searches that list by ID, and Serialize and DeSerialize carry it as a short count plus entries.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class MFameSettingsData : DataBase
	{
		public DbClass.db_mFame_manager db_manager = new DbClass.db_mFame_manager();
		public List<Data.MFameSettings> MFameSettingsList = new List<Data.MFameSettings>();
			
		public MFameSettingsData()
		{
		}
			
		public MFameSettingsData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// Every element is cast to db_mFame, so a row of another type throws
			// InvalidCastException.
			foreach (DbClass.db_mFame item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing first keeps repeated calls from duplicating entries.
			MFameSettingsList.Clear();
			List<DbClass.db_mFame> dataList = db_manager.GetDataList();
			foreach (DbClass.db_mFame item in dataList) {
				Data.MFameSettings mfamesettings = new Data.MFameSettings();
				mfamesettings.FillByDb(item);
				MFameSettingsList.Add(mfamesettings);
			}
		}
	
		public Data.MFameSettings GetPropertyByKeyName(int key)
		{
			// A linear scan that returns the first entry whose ID equals key, or the default value
			// when none matches.
			Data.MFameSettings result = MFameSettingsList.Find(delegate (Data.MFameSettings tmp) {
				return tmp.ID == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The short count bounds the stream format at 32767 entries.
			RecordHelper.WriteShort(stream, (short)MFameSettingsList.Count);
			foreach (Data.MFameSettings data in MFameSettingsList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// A fresh list is assigned; a negative count leaves it empty, and old references keep
			// the previous entries.
			int count = (int)RecordHelper.ReadShort(stream);
			MFameSettingsList = new List<Data.MFameSettings>();
			for (int i = 0; i < count; i++) {
				Data.MFameSettings data = new Data.MFameSettings();
				data.DeSerialize (stream);
				MFameSettingsList.Add (data);
			}
		}
	}
}
