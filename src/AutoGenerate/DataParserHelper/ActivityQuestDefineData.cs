/*
 * Holds activity quest definitions. FillDbData passes db_activityQuest_define rows into
 * db_manager, and WriteProperties must follow it to turn those rows into ActivityQuestDefine
 * objects, in the order GetDataList returns them. GetPropertyByKeyName looks entries up by a long
 * Id, and Serialize and DeSerialize move the list through a MemoryStream as a short count plus
 * each entry.
 */
namespace AutoGenerate.DataParserHelper
{
	using System.Collections.Generic;
	using System.IO;
	using System;
	using AutoGenerate.Type;
	using AutoGenerate.DbClass;
	using AutoGenerate.Data;


	
	[Serializable]
	public class ActivityQuestDefineData:DataBase
	{
		public db_activityQuest_define_manager db_manager = new db_activityQuest_define_manager();
		public List<ActivityQuestDefine> ActivityQuestDefineList = new List<ActivityQuestDefine>();

		public ActivityQuestDefineData()
			: base()
		{
		}
		public ActivityQuestDefineData(DataManager manager)
			: base(manager)
		{
		}

		public override void FillDbData(List<AutoGenerate.DbClass.db_base> dbs)
		{
		
			foreach (db_activityQuest_define unit in dbs)
			{
				db_manager.AddDbData(unit as db_base);
			}

		}

		/// <summary>
		/// Clearing first makes repeated calls rebuild the list instead of appending duplicates.
		/// </summary>
		public override void WriteProperties()
		{
			ActivityQuestDefineList.Clear();

			List<db_activityQuest_define> db_list_tmp = db_manager.GetDataList();
			foreach (db_activityQuest_define ele in db_list_tmp)
			{
				ActivityQuestDefine property_activityQuest_define = new ActivityQuestDefine();
				property_activityQuest_define.FillByDb(ele);
				ActivityQuestDefineList.Add(property_activityQuest_define);
			}
		}

		public ActivityQuestDefine GetPropertyByKeyName(long key)
		{
			ActivityQuestDefine result = ActivityQuestDefineList.Find((ActivityQuestDefine tmp) =>
				{
					return tmp.Id == key;
				});

			return result;
		}

		/// <summary>
		/// The count is cast to short, so it stays correct only up to 32767 entries; DeSerialize
		/// reads back exactly as many entries as that count says.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)ActivityQuestDefineList.Count);
			foreach (ActivityQuestDefine data in ActivityQuestDefineList)
			{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			int nCount = RecordHelper.ReadShort(stream);
			ActivityQuestDefineList = new List<ActivityQuestDefine>();
			for (int i = 0; i < nCount; ++i)
			{
				ActivityQuestDefine data = new ActivityQuestDefine();
				data.DeSerialize(stream);
				ActivityQuestDefineList.Add(data);
			}
		}
	}
}
