/*
 * Converts db_skill_iceArmor rows into WizzardSkillIceArmorProperty objects, keyed by Level, and
 * moves them through a MemoryStream. FillDbData loads db_manager, and WriteProperties then
 * rebuilds the property list from it. The stream layout is a short count followed by one
 * self-serialized record per entry.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class WizzardSkillIceArmorPropertyData : DataBase
	{
		public db_skill_iceArmor_manager db_manager = new db_skill_iceArmor_manager();
		public List<WizzardSkillIceArmorProperty> WizzardSkillIceArmorPropertyList = new List<WizzardSkillIceArmorProperty>();

		public WizzardSkillIceArmorPropertyData()
		{ }

		public WizzardSkillIceArmorPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// The loop casts every element to db_skill_iceArmor, so a mixed list throws; nothing
			// already in db_manager is removed.
			foreach (db_skill_iceArmor db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing makes WriteProperties idempotent for an unchanged manager.
			WizzardSkillIceArmorPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempWizzardSkillIceArmorProperty = new WizzardSkillIceArmorProperty();
				tempWizzardSkillIceArmorProperty.FillByDb(dbTemp);
				WizzardSkillIceArmorPropertyList.Add(tempWizzardSkillIceArmorProperty);
			}
		}

		public WizzardSkillIceArmorProperty GetPropertyByKeyName(int key)
		{				
			// Linear scan returning the first Level match or default when no entry has that Level.
			var value = WizzardSkillIceArmorPropertyList.Find(delegate(WizzardSkillIceArmorProperty tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)WizzardSkillIceArmorPropertyList.Count);
			foreach (var data in WizzardSkillIceArmorPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			// Reading must follow Serialize's order exactly: count first, then each entry's
			// fields.
			var count = RecordHelper.ReadShort(stream);
			WizzardSkillIceArmorPropertyList = new List<WizzardSkillIceArmorProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempWizzardSkillIceArmorProperty = new WizzardSkillIceArmorProperty();
				tempWizzardSkillIceArmorProperty.DeSerialize(stream);
				WizzardSkillIceArmorPropertyList.Add(tempWizzardSkillIceArmorProperty);
			}
		}
	}
}
