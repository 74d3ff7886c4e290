/*
 * Holds equipment drop settings. db_equip_drop_setting records go into db_manager through
 * FillDbData, and WriteProperties creates one EquipDropSetting per stored record. Serialize writes
 * the list as a short count plus records, and DeSerialize reads that layout back into a new list.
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
	public class EquipDropSettingData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_equip_drop_setting_manager db_manager = new db_equip_drop_setting_manager();
		public List<EquipDropSetting> EquipDropSettingList = new List<EquipDropSetting>();

		public EquipDropSettingData()
		{
			EquipDropSettingList = new List<EquipDropSetting>();
		}
		public EquipDropSettingData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			// Each element is cast to db_equip_drop_setting by the foreach, so a mixed list throws
			// InvalidCastException.
			foreach (db_equip_drop_setting db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			EquipDropSettingList.Clear();
			
			List<db_equip_drop_setting> equipDropSettingDbs = db_manager.GetDataList();
			foreach(db_equip_drop_setting equipDropSettingDb in equipDropSettingDbs)
			{
				// One new EquipDropSetting per record, filled by FillByDb before being added.
				EquipDropSetting equipDropSetting = new EquipDropSetting();
				
				equipDropSetting.FillByDb(equipDropSettingDb);
				
				EquipDropSettingList.Add(equipDropSetting);
			}
		}

		#endregion

		public EquipDropSetting GetPropertyByKeyName(int key)
		{
		   // First entry whose ID matches, or the default when none does.
		   EquipDropSetting equipDropSetting =  EquipDropSettingList.Find(delegate(EquipDropSetting tmp){ return  tmp.ID == key;});
		   return equipDropSetting;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.EquipDropSettingList.Count);
			foreach (EquipDropSetting temp in EquipDropSettingList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// A new list is built from the stream and db_manager is not refilled, so
			// WriteProperties afterwards rebuilds from db_manager.
			int c = RecordHelper.ReadShort(stream);
			this.EquipDropSettingList = new List<EquipDropSetting>();
			for (int i = 0; i < c; i++)
			{
				EquipDropSetting lData = new EquipDropSetting();
				lData.DeSerialize(stream);
				this.EquipDropSettingList.Add(lData);
			}
		}
	}
}
