/*
 * Holds base hero settings rows keyed by the float BaseLVFormBase. FillDbData stores db_mBaseHero
 * rows in db_manager, and WriteProperties converts them into MBaseHeroSettingsList. Serialize and
 * DeSerialize stream that list as a short count followed by each entry's bytes.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class MBaseHeroSettingsData : DataBase
	{
		public DbClass.db_mBaseHero_manager db_manager = new DbClass.db_mBaseHero_manager();
		public List<Data.MBaseHeroSettings> MBaseHeroSettingsList = new List<Data.MBaseHeroSettings>();
			
		public MBaseHeroSettingsData()
		{
		}
			
		public MBaseHeroSettingsData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// The foreach casts each element to db_mBaseHero, so a mismatched row type throws
			// InvalidCastException.
			foreach (DbClass.db_mBaseHero item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing first means each call produces exactly one entry per row in db_manager.
			MBaseHeroSettingsList.Clear();
			List<DbClass.db_mBaseHero> dataList = db_manager.GetDataList();
			foreach (DbClass.db_mBaseHero item in dataList) {
				Data.MBaseHeroSettings mbaseherosettings = new Data.MBaseHeroSettings();
				mbaseherosettings.FillByDb(item);
				MBaseHeroSettingsList.Add(mbaseherosettings);
			}
		}
	
		public Data.MBaseHeroSettings GetPropertyByKeyName(float key)
		{
			// Compares floats with ==, so only an exactly equal value matches. Key 2.0f finds an
			// entry stored as 2.0f, but a computed 1.9999999f does not. The first match wins, and
			// no match gives the default value.
			Data.MBaseHeroSettings result = MBaseHeroSettingsList.Find(delegate (Data.MBaseHeroSettings tmp) {
				return tmp.BaseLVFormBase == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The count is written as a short, which allows at most 32767 entries.
			RecordHelper.WriteShort(stream, (short)MBaseHeroSettingsList.Count);
			foreach (Data.MBaseHeroSettings data in MBaseHeroSettingsList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// Replaces the list; a negative count produces an empty one.
			int count = (int)RecordHelper.ReadShort(stream);
			MBaseHeroSettingsList = new List<Data.MBaseHeroSettings>();
			for (int i = 0; i < count; i++) {
				Data.MBaseHeroSettings data = new Data.MBaseHeroSettings();
				data.DeSerialize (stream);
				MBaseHeroSettingsList.Add (data);
			}
		}
	}
}
