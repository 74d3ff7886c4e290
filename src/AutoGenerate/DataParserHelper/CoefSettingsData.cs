/*
 * Turns db_Coef records into CoefSettings objects. FillDbData fills db_manager, WriteProperties
 * converts it into the list, and Serialize/DeSerialize move the list through a stream as a short
 * count followed by each record.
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
	public class CoefSettingsData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_Coef_manager db_manager = new db_Coef_manager();
		public List<CoefSettings> CoefSettingsList = new List<CoefSettings>();

		public CoefSettingsData()
		{
			CoefSettingsList = new List<CoefSettings>();
		}
		public CoefSettingsData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			// Casting happens in the foreach, so every element must be a db_Coef.
			foreach (db_Coef db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			CoefSettingsList.Clear();
			
			List<db_Coef> coefDbs = db_manager.GetDataList();
			foreach(db_Coef coefDb in coefDbs)
			{
				CoefSettings coef = new CoefSettings();
				
				coef.FillByDb(coefDb);
				
				CoefSettingsList.Add(coef);
			}
		}

		#endregion

		public CoefSettings GetPropertyByKeyName(int key)
		{
		   // Linear search by ID returning the first match, or the default when no entry has that
		   // ID.
		   CoefSettings coefSettings =  CoefSettingsList.Find(delegate(CoefSettings tmp){ return  tmp.ID == key;});
		   return coefSettings;
		}
		public override void Serialize(MemoryStream stream)
		{
			// The (short) cast limits the round trip to 32767 entries.
			RecordHelper.WriteShort(stream, (short)this.CoefSettingsList.Count);
			foreach (CoefSettings temp in CoefSettingsList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			int c = RecordHelper.ReadShort(stream);
			this.CoefSettingsList = new List<CoefSettings>();
			for (int i = 0; i < c; i++)
			{
				CoefSettings lData = new CoefSettings();
				lData.DeSerialize(stream);
				this.CoefSettingsList.Add(lData);
			}
		}
	}
}
