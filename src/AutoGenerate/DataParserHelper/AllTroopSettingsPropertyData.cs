/*
 * Builds AllTroopSettingsProperty objects from db_troop_settings rows and saves or restores them
 * as a count-prefixed binary list. Rows go into db_manager through FillDbData. WriteProperties
 * reads them back out and fills AllTroopSettingsPropertyList, which both the lookup by TroopName
 * and Serialize use.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using AutoGenerate.Type;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class AllTroopSettingsPropertyData : DataBase
	{
		public db_troop_settings_manager db_manager = new db_troop_settings_manager();

		public List<AllTroopSettingsProperty> AllTroopSettingsPropertyList = new List<AllTroopSettingsProperty>();

		public AllTroopSettingsPropertyData()
		{
		}

		public AllTroopSettingsPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_troop_settings tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		/// <summary>
		/// Clearing first means a second call replaces the earlier results instead of appending
		/// duplicates. Entry order follows db_manager.GetDataList().
		/// </summary>
		public override void WriteProperties()
		{
			AllTroopSettingsPropertyList.Clear();
			List<db_troop_settings> dataList = db_manager.GetDataList();
			foreach (db_troop_settings item in dataList)
			{
				AllTroopSettingsProperty allTroopSettingsProperty = new AllTroopSettingsProperty();
				allTroopSettingsProperty.FillByDb(item);
				AllTroopSettingsPropertyList.Add(allTroopSettingsProperty);
			}
		}

		/// <summary>
		/// Returns the first entry whose TroopName equals key, or the default value when none does.
		/// </summary>
		public AllTroopSettingsProperty GetPropertyByKeyName(TroopName key)
		{
			AllTroopSettingsProperty allTroopSettingsProperty = AllTroopSettingsPropertyList.Find((AllTroopSettingsProperty tmp) => tmp.TroopName == key);
			return allTroopSettingsProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			// The count is cast to short, so the prefix round-trips only for up to 32767 entries.
			// For example, 5 entries write 5 and then five records.
			RecordHelper.WriteShort(stream, (short)AllTroopSettingsPropertyList.Count);
			foreach (AllTroopSettingsProperty allTroopSettingsPropertyData in AllTroopSettingsPropertyList)
			{
				allTroopSettingsPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			AllTroopSettingsPropertyList = new List<AllTroopSettingsProperty>();
			for (int i = 0; i < num; i++)
			{
				AllTroopSettingsProperty item = new AllTroopSettingsProperty();
				item.DeSerialize(stream);
				AllTroopSettingsPropertyList.Add(item);
			}
		}
	}
}
