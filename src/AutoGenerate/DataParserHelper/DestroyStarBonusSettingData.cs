/*
 * Converts db_destroy_star_bonus records into DestroyStarBonusSetting objects. FillDbData loads
 * db_manager and WriteProperties builds the list from it. Entries are looked up by their StartNum
 * field rather than an ID. The list can also be written to and rebuilt from a MemoryStream as a
 * short count and the records.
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
	public class DestroyStarBonusSettingData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_destroy_star_bonus_manager db_manager = new db_destroy_star_bonus_manager();
		public List<DestroyStarBonusSetting> DestroyStarBonusSettingList = new List<DestroyStarBonusSetting>();

		public DestroyStarBonusSettingData()
		{
			DestroyStarBonusSettingList = new List<DestroyStarBonusSetting>();
		}
		public DestroyStarBonusSettingData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_destroy_star_bonus db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			DestroyStarBonusSettingList.Clear();
			
			List<db_destroy_star_bonus> destroyStarBonusDbs = db_manager.GetDataList();
			foreach(db_destroy_star_bonus destroyStarBonusDb in destroyStarBonusDbs)
			{
				DestroyStarBonusSetting destroyStarBonus = new DestroyStarBonusSetting();
				
				destroyStarBonus.FillByDb(destroyStarBonusDb);
				
				DestroyStarBonusSettingList.Add(destroyStarBonus);
			}
		}

		#endregion

		public DestroyStarBonusSetting GetPropertyByKeyName(int key)
		{
		   // Matches StartNum exactly: a call with 3 returns the first entry whose StartNum is 3,
		   // and a value with no row of its own gets the default, not the nearest lower row.
		   DestroyStarBonusSetting destroyStarBonusSetting =  DestroyStarBonusSettingList.Find(delegate(DestroyStarBonusSetting tmp){ return  tmp.StartNum == key;});
		   return destroyStarBonusSetting;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.DestroyStarBonusSettingList.Count);
			foreach (DestroyStarBonusSetting temp in DestroyStarBonusSettingList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// Replaces the list with what the stream holds; db_manager is not updated, so a later
			// WriteProperties rebuilds from db_manager instead.
			int c = RecordHelper.ReadShort(stream);
			this.DestroyStarBonusSettingList = new List<DestroyStarBonusSetting>();
			for (int i = 0; i < c; i++)
			{
				DestroyStarBonusSetting lData = new DestroyStarBonusSetting();
				lData.DeSerialize(stream);
				this.DestroyStarBonusSettingList.Add(lData);
			}
		}
	}
}
