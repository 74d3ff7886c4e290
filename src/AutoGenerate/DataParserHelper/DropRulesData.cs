/*
 * Builds the drop rule list from drop_rules records. FillDbData stores the records in db_manager,
 * WriteProperties turns each into a DropRules object, and Serialize/DeSerialize write and read the
 * list as a short count and the records.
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
	public class DropRulesData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public drop_rules_manager db_manager = new drop_rules_manager();
		public List<DropRules> DropRulesList = new List<DropRules>();

		public DropRulesData()
		{
			DropRulesList = new List<DropRules>();
		}
		public DropRulesData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			// The foreach casts each db_base to drop_rules; any other type throws
			// InvalidCastException.
			foreach (drop_rules db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			DropRulesList.Clear();
			
			List<drop_rules> dropRulesDbs = db_manager.GetDataList();
			foreach(drop_rules dropRulesDb in dropRulesDbs)
			{
				DropRules dropRules = new DropRules();
				
				dropRules.FillByDb(dropRulesDb);
				
				DropRulesList.Add(dropRules);
			}
		}

		#endregion

		public DropRules GetPropertyByKeyName(int key)
		{
		   // Returns the first DropRules with this ID, or the default if there is none.
		   DropRules dropRules =  DropRulesList.Find(delegate(DropRules tmp){ return  tmp.ID == key;});
		   return dropRules;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.DropRulesList.Count);
			foreach (DropRules temp in DropRulesList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads exactly the short count Serialize wrote, then that many records.
			int c = RecordHelper.ReadShort(stream);
			this.DropRulesList = new List<DropRules>();
			for (int i = 0; i < c; i++)
			{
				DropRules lData = new DropRules();
				lData.DeSerialize(stream);
				this.DropRulesList.Add(lData);
			}
		}
	}
}
