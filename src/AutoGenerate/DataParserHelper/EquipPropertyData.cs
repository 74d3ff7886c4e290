/*
 * Builds the equipment property list from db_equip_property records, keyed by the EquipName enum.
 * FillDbData loads db_manager, then WriteProperties creates each EquipProperty and gives it the
 * skill-plus table's db_manager from the owning DataManager before filling it. Serialize and
 * DeSerialize handle only the list.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using System;
using System.IO;

using AutoGenerate.DbClass;
using AutoGenerate.Type;
using AutoGenerate.Data;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class EquipPropertyData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_equip_property_manager db_manager = new db_equip_property_manager();
		public List<EquipProperty> EquipPropertyList = new List<EquipProperty>();

		public EquipPropertyData()
		{
			EquipPropertyList = new List<EquipProperty>();
		}
		public EquipPropertyData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_equip_property db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			EquipPropertyList.Clear();
			
			List<db_equip_property> equipPropertyDbs = db_manager.GetDataList();
			foreach(db_equip_property equipPropertyDb in equipPropertyDbs)
			{
				EquipProperty equipProperty = new EquipProperty();
				// Set before FillByDb runs. This reads the manager passed to the constructor, so
				// WriteProperties needs an instance built with a DataManager whose
				// EquipSkillPlusData is set.
				equipProperty.db_equip_skill_plus_manager = manager.EquipSkillPlusData.db_manager;
				equipProperty.FillByDb(equipPropertyDb);
				
				EquipPropertyList.Add(equipProperty);
			}
		}

		#endregion

		public EquipProperty GetPropertyByKeyName(EquipName key)
		{
		   // Matches on EquipName rather than an ID; the first entry with that name wins, and an
		   // unknown name gives the default.
		   EquipProperty equipProperty =  EquipPropertyList.Find(delegate(EquipProperty tmp){ return  tmp.EquipName == key;});
		   return equipProperty;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.EquipPropertyList.Count);
			foreach (EquipProperty temp in EquipPropertyList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			int c = RecordHelper.ReadShort(stream);
			this.EquipPropertyList = new List<EquipProperty>();
			for (int i = 0; i < c; i++)
			{
				EquipProperty lData = new EquipProperty();
				lData.DeSerialize(stream);
				this.EquipPropertyList.Add(lData);
			}
		}
	}
}
