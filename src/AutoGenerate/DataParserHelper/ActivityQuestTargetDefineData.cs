/*
 * Holds activity quest target definitions built from db_activityQuestTarget_define rows.
 * FillDbData stores the rows in db_manager, WriteProperties converts them into
 * ActivityQuestTargetDefine objects, and GetPropertyByKeyName finds one by its int Id. The stream
 * form is a short count followed by each entry's own serialized fields.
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
	public class ActivityQuestTargetDefineData:DataBase
	{
		public db_activityQuestTarget_define_manager db_manager = new db_activityQuestTarget_define_manager();
		public List<ActivityQuestTargetDefine> ActivityQuestTargetDefineList = new List<ActivityQuestTargetDefine>();

		public ActivityQuestTargetDefineData()
			: base()
		{
		}
		public ActivityQuestTargetDefineData(DataManager manager)
			: base(manager)
		{
		}

		public override void FillDbData(List<AutoGenerate.DbClass.db_base> dbs)
		{
		
			foreach (db_activityQuestTarget_define unit in dbs)
			{
				db_manager.AddDbData(unit as db_base);
			}

		}

		public override void WriteProperties()
		{
			ActivityQuestTargetDefineList.Clear();

			List<db_activityQuestTarget_define> db_list_tmp = db_manager.GetDataList();
			foreach (db_activityQuestTarget_define ele in db_list_tmp)
			{
				ActivityQuestTargetDefine property_activityQuestTarget_define = new ActivityQuestTargetDefine();
				property_activityQuestTarget_define.FillByDb(ele);
				ActivityQuestTargetDefineList.Add(property_activityQuestTarget_define);
			}
		}

		/// <summary>
		/// List.Find scans in list order, so with duplicate Ids the earliest entry wins; a missing
		/// Id returns null, which callers must check.
		/// </summary>
		public ActivityQuestTargetDefine GetPropertyByKeyName(int key)
		{
			ActivityQuestTargetDefine result = ActivityQuestTargetDefineList.Find((ActivityQuestTargetDefine tmp) =>
				{
					return tmp.Id == key;
				});

			return result;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)ActivityQuestTargetDefineList.Count);
			foreach (ActivityQuestTargetDefine data in ActivityQuestTargetDefineList)
			{
				data.Serialize(stream);
			}
		}
		
		/// <summary>
		/// Assigns a new list instead of clearing the old one, so any reference to the previous
		/// list held elsewhere still sees the old entries. Example: a stream starting with count 3
		/// yields three entries, each read by ActivityQuestTargetDefine.DeSerialize.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			int nCount = RecordHelper.ReadShort(stream);
			ActivityQuestTargetDefineList = new List<ActivityQuestTargetDefine>();
			for (int i = 0; i < nCount; ++i)
			{
				ActivityQuestTargetDefine data = new ActivityQuestTargetDefine();
				data.DeSerialize(stream);
				ActivityQuestTargetDefineList.Add(data);
			}
		}
	}
}
