/*
 * Builds the challenge section rule list from db_ChallengeSectionRule records. FillDbData must run
 * first so that WriteProperties has records in db_manager to convert into
 * ChallengeSectionRuleProperty objects. Unlike most tables here, entries are found by their
 * ChallengeSectionType rather than a numeric ID. The list alone is written to or read from a
 * stream as a short count and the records that follow.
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
	public class ChallengeSectionRulePropertyData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_ChallengeSectionRule_manager db_manager = new db_ChallengeSectionRule_manager();
		public List<ChallengeSectionRuleProperty> ChallengeSectionRulePropertyList = new List<ChallengeSectionRuleProperty>();

		public ChallengeSectionRulePropertyData()
		{
			ChallengeSectionRulePropertyList = new List<ChallengeSectionRuleProperty>();
		}
		public ChallengeSectionRulePropertyData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			// Each element is cast to db_ChallengeSectionRule by the foreach; a wrong type throws
			// InvalidCastException.
			foreach (db_ChallengeSectionRule db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			ChallengeSectionRulePropertyList.Clear();
			
			List<db_ChallengeSectionRule> challengeSectionRuleDbs = db_manager.GetDataList();
			foreach(db_ChallengeSectionRule challengeSectionRuleDb in challengeSectionRuleDbs)
			{
				ChallengeSectionRuleProperty challengeSectionRule = new ChallengeSectionRuleProperty();
				
				challengeSectionRule.FillByDb(challengeSectionRuleDb);
				
				ChallengeSectionRulePropertyList.Add(challengeSectionRule);
			}
		}

		#endregion

		/// <summary>
		/// Matches on the SectionType enum; the first entry of that type wins, so a second entry
		/// with the same type is never reached, and an unmatched type gives the default.
		/// </summary>
		public ChallengeSectionRuleProperty GetPropertyByKeyName(ChallengeSectionType key)
		{
		   ChallengeSectionRuleProperty challengeSectionRuleProperty =  ChallengeSectionRulePropertyList.Find(delegate(ChallengeSectionRuleProperty tmp){ return  tmp.SectionType == key;});
		   return challengeSectionRuleProperty;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.ChallengeSectionRulePropertyList.Count);
			foreach (ChallengeSectionRuleProperty temp in ChallengeSectionRulePropertyList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			int c = RecordHelper.ReadShort(stream);
			// A new list replaces the old one and db_manager is not refilled, so a later
			// WriteProperties call discards this data in favour of db_manager's records.
			this.ChallengeSectionRulePropertyList = new List<ChallengeSectionRuleProperty>();
			for (int i = 0; i < c; i++)
			{
				ChallengeSectionRuleProperty lData = new ChallengeSectionRuleProperty();
				lData.DeSerialize(stream);
				this.ChallengeSectionRulePropertyList.Add(lData);
			}
		}
	}
}
