/*
 * Keeps equipment drop rules as EquipDropRule objects. FillDbData fills db_manager with
 * db_equip_drop_rule records, and WriteProperties rebuilds the list from it, so the list reflects
 * db_manager only after that call. The list is written to and read from a stream as a short count
 * and the records, without db_manager.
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
	public class EquipDropRuleData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_equip_drop_rule_manager db_manager = new db_equip_drop_rule_manager();
		public List<EquipDropRule> EquipDropRuleList = new List<EquipDropRule>();

		public EquipDropRuleData()
		{
			EquipDropRuleList = new List<EquipDropRule>();
		}
		public EquipDropRuleData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_equip_drop_rule db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			// Clearing first means repeated calls rebuild rather than append; order follows
			// GetDataList.
			EquipDropRuleList.Clear();
			
			List<db_equip_drop_rule> equipDropRuleDbs = db_manager.GetDataList();
			foreach(db_equip_drop_rule equipDropRuleDb in equipDropRuleDbs)
			{
				EquipDropRule equipDropRule = new EquipDropRule();
				
				equipDropRule.FillByDb(equipDropRuleDb);
				
				EquipDropRuleList.Add(equipDropRule);
			}
		}

		#endregion

		public EquipDropRule GetPropertyByKeyName(int key)
		{
		   // Linear scan by ID; duplicate IDs resolve to the earliest entry and a missing ID to
		   // the default.
		   EquipDropRule equipDropRule =  EquipDropRuleList.Find(delegate(EquipDropRule tmp){ return  tmp.ID == key;});
		   return equipDropRule;
		}
		public override void Serialize(MemoryStream stream)
		{
			// With the short cast, the list must hold at most 32767 rules for the count to read
			// back unchanged.
			RecordHelper.WriteShort(stream, (short)this.EquipDropRuleList.Count);
			foreach (EquipDropRule temp in EquipDropRuleList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			int c = RecordHelper.ReadShort(stream);
			this.EquipDropRuleList = new List<EquipDropRule>();
			for (int i = 0; i < c; i++)
			{
				EquipDropRule lData = new EquipDropRule();
				lData.DeSerialize(stream);
				this.EquipDropRuleList.Add(lData);
			}
		}
	}
}
