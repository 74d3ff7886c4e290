/*
 * Holds common quest definitions. FillDbData stores raw db_commonQuest_define rows in db_manager,
 * and WriteProperties converts each stored row into a CommonQuestDefine in the same order.
 * Serialize writes the list as a short count and the records, and DeSerialize rebuilds the list
 * from that layout. db_manager is left out of both.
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
	public class CommonQuestDefineData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_commonQuest_define_manager db_manager = new db_commonQuest_define_manager();
		public List<CommonQuestDefine> CommonQuestDefineList = new List<CommonQuestDefine>();

		public CommonQuestDefineData()
		{
			CommonQuestDefineList = new List<CommonQuestDefine>();
		}
		public CommonQuestDefineData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_commonQuest_define db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			// Without this Clear, each WriteProperties call would append a second copy of every
			// quest.
			CommonQuestDefineList.Clear();
			
			List<db_commonQuest_define> commonQuestDefineDbs = db_manager.GetDataList();
			foreach(db_commonQuest_define commonQuestDefineDb in commonQuestDefineDbs)
			{
				CommonQuestDefine commonQuestDefine = new CommonQuestDefine();
				
				commonQuestDefine.FillByDb(commonQuestDefineDb);
				
				CommonQuestDefineList.Add(commonQuestDefine);
			}
		}

		#endregion

		public CommonQuestDefine GetPropertyByKeyName(int key)
		{
		   // Matches on Id; with duplicate Ids only the earliest entry in list order is returned,
		   // and an unknown Id returns the default.
		   CommonQuestDefine commonQuestDefine =  CommonQuestDefineList.Find(delegate(CommonQuestDefine tmp){ return  tmp.Id == key;});
		   return commonQuestDefine;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.CommonQuestDefineList.Count);
			foreach (CommonQuestDefine temp in CommonQuestDefineList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads a short count, then constructs and fills that many quests in the order
			// Serialize wrote them.
			int c = RecordHelper.ReadShort(stream);
			this.CommonQuestDefineList = new List<CommonQuestDefine>();
			for (int i = 0; i < c; i++)
			{
				CommonQuestDefine lData = new CommonQuestDefine();
				lData.DeSerialize(stream);
				this.CommonQuestDefineList.Add(lData);
			}
		}
	}
}
