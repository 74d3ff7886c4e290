/*
 * Holds per-hero settings keyed by HeroName. FillDbData gathers db_hero_settings rows into
 * db_manager, WriteProperties makes one AllHeroSettingsProperty from each row, and
 * GetPropertyByKeyName finds an entry by its HeroName. Serialize and DeSerialize store the list as
 * a short count followed by each entry's own serialized form, so the entry type's Serialize and
 * DeSerialize must stay in step.
 */
namespace AutoGenerate.DataParserHelper
{
	using System.Collections.Generic;
	using System.IO;
	using System;
	using AutoGenerate.Type;
	using AutoGenerate.DbClass;
	using AutoGenerate.Data;


	
	[Serializable]
	public class AllHeroSettingsPropertyData:DataBase
	{
		public db_hero_settings_manager db_manager = new db_hero_settings_manager();
		public List<AllHeroSettingsProperty> AllHeroSettingsPropertyList = new List<AllHeroSettingsProperty>();

		public AllHeroSettingsPropertyData()
			: base()
		{
		}
		public AllHeroSettingsPropertyData(DataManager manager)
			: base(manager)
		{
		}

		public override void FillDbData(List<AutoGenerate.DbClass.db_base> dbs)
		{
		
			// The foreach casts each row to db_hero_settings, and it is cast back up to db_base
			// for AddDbData; a row of another type throws InvalidCastException.
			foreach (db_hero_settings unit in dbs)
			{
				db_manager.AddDbData(unit as db_base);
			}

		}

		public override void WriteProperties()
		{
			AllHeroSettingsPropertyList.Clear();

			List<db_hero_settings> db_list_tmp = db_manager.GetDataList();
			foreach (db_hero_settings ele in db_list_tmp)
			{
				AllHeroSettingsProperty property_hero_settings = new AllHeroSettingsProperty();
				property_hero_settings.FillByDb(ele);
				AllHeroSettingsPropertyList.Add(property_hero_settings);
			}
		}

		/// <summary>
		/// Returns null when no entry has this HeroName, and the first match when several do.
		/// </summary>
		public AllHeroSettingsProperty GetPropertyByKeyName(HeroName key)
		{
			AllHeroSettingsProperty result = AllHeroSettingsPropertyList.Find((AllHeroSettingsProperty tmp) =>
				{
					return tmp.HeroName == key;
				});

			return result;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)AllHeroSettingsPropertyList.Count);
			foreach (AllHeroSettingsProperty data in AllHeroSettingsPropertyList)
			{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			int nCount = RecordHelper.ReadShort(stream);
			AllHeroSettingsPropertyList = new List<AllHeroSettingsProperty>();
			for (int i = 0; i < nCount; ++i)
			{
				AllHeroSettingsProperty data = new AllHeroSettingsProperty();
				data.DeSerialize(stream);
				AllHeroSettingsPropertyList.Add(data);
			}
		}
	}
}
