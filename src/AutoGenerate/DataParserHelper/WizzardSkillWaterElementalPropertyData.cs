/*
 * Turns db_skill_waterElemental rows into WizzardSkillWaterElementalProperty objects, finds them
 * by Level, and carries them through a binary stream. FillDbData gives rows to db_manager, and
 * WriteProperties converts the manager's list into the property list in the same order. Serialize
 * emits a short count and then each entry's own record, and DeSerialize consumes them in that
 * order.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class WizzardSkillWaterElementalPropertyData : DataBase
	{
		public db_skill_waterElemental_manager db_manager = new db_skill_waterElemental_manager();
		public List<WizzardSkillWaterElementalProperty> WizzardSkillWaterElementalPropertyList = new List<WizzardSkillWaterElementalProperty>();

		public WizzardSkillWaterElementalPropertyData()
		{ }

		public WizzardSkillWaterElementalPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// Each element is cast to db_skill_waterElemental by the loop, and any other db_base
			// subtype throws.
			foreach (db_skill_waterElemental db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			// Emptying first stops a repeated call from appending a second copy of every row.
			WizzardSkillWaterElementalPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempWizzardSkillWaterElementalProperty = new WizzardSkillWaterElementalProperty();
				tempWizzardSkillWaterElementalProperty.FillByDb(dbTemp);
				WizzardSkillWaterElementalPropertyList.Add(tempWizzardSkillWaterElementalProperty);
			}
		}

		public WizzardSkillWaterElementalProperty GetPropertyByKeyName(int key)
		{				
			var value = WizzardSkillWaterElementalPropertyList.Find(delegate(WizzardSkillWaterElementalProperty tmp) {
				// Returns the first entry whose Level equals key; with Levels 1, 2 and 3, key 3
				// returns the third entry.
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Count is cast to short, so the round-trip holds only up to 32767 entries.
			RecordHelper.WriteShort(stream,(short)WizzardSkillWaterElementalPropertyList.Count);
			foreach (var data in WizzardSkillWaterElementalPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			WizzardSkillWaterElementalPropertyList = new List<WizzardSkillWaterElementalProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempWizzardSkillWaterElementalProperty = new WizzardSkillWaterElementalProperty();
				tempWizzardSkillWaterElementalProperty.DeSerialize(stream);
				WizzardSkillWaterElementalPropertyList.Add(tempWizzardSkillWaterElementalProperty);
			}
		}
	}
}
