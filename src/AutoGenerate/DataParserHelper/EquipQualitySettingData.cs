/*
 * Keeps equipment quality settings as EquipQualitySetting objects. FillDbData stores
 * db_equip_quality_setting records in db_manager, and WriteProperties turns them into the list in
 * GetDataList order. Entries are found by their Quality value. The list alone is written to or
 * rebuilt from a stream as a short count and the records.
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
	public class EquipQualitySettingData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_equip_quality_setting_manager db_manager = new db_equip_quality_setting_manager();
		public List<EquipQualitySetting> EquipQualitySettingList = new List<EquipQualitySetting>();

		public EquipQualitySettingData()
		{
			EquipQualitySettingList = new List<EquipQualitySetting>();
		}
		public EquipQualitySettingData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_equip_quality_setting db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			EquipQualitySettingList.Clear();
			
			List<db_equip_quality_setting> equipQualitySettingDbs = db_manager.GetDataList();
			foreach(db_equip_quality_setting equipQualitySettingDb in equipQualitySettingDbs)
			{
				EquipQualitySetting equipQualitySetting = new EquipQualitySetting();
				
				equipQualitySetting.FillByDb(equipQualitySettingDb);
				
				EquipQualitySettingList.Add(equipQualitySetting);
			}
		}

		#endregion

		public EquipQualitySetting GetPropertyByKeyName(int key)
		{
		   // Matches on Quality, not an ID: a call with 2 returns the first entry whose Quality is
		   // 2, and a quality with no entry gives the default.
		   EquipQualitySetting equipQualitySetting =  EquipQualitySettingList.Find(delegate(EquipQualitySetting tmp){ return  tmp.Quality == key;});
		   return equipQualitySetting;
		}
		public override void Serialize(MemoryStream stream)
		{
			// The count is written as a short, so the list must stay within 32767 entries to read
			// back the same count.
			RecordHelper.WriteShort(stream, (short)this.EquipQualitySettingList.Count);
			foreach (EquipQualitySetting temp in EquipQualitySettingList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads the count, then builds that many settings in the order Serialize wrote them.
			int c = RecordHelper.ReadShort(stream);
			this.EquipQualitySettingList = new List<EquipQualitySetting>();
			for (int i = 0; i < c; i++)
			{
				EquipQualitySetting lData = new EquipQualitySetting();
				lData.DeSerialize(stream);
				this.EquipQualitySettingList.Add(lData);
			}
		}
	}
}
