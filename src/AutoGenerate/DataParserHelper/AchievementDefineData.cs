/*
 * Loads achievement definitions in two steps and ships them as a counted list. FillDbData hands
 * each db_achievement_define row to db_manager; WriteProperties then rebuilds
 * AchievementDefineList from db_manager's rows through AchievementDefine.FillByDb, and
 * GetPropertyByKeyName searches that list by Id. Serialize writes the list count as a short
 * followed by each entry, and DeSerialize reads them back into a fresh list.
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
	public class AchievementDefineData:DataBase
	{
		public db_achievement_define_manager db_manager = new db_achievement_define_manager();
		public List<AchievementDefine> AchievementDefineList = new List<AchievementDefine>();

		public AchievementDefineData()
			: base()
		{
		}
		public AchievementDefineData(DataManager manager)
			: base(manager)
		{
		}

		public override void FillDbData(List<AutoGenerate.DbClass.db_base> dbs)
		{
		
			// The typed foreach casts each element, so an element of another type throws
			// InvalidCastException.
			foreach (db_achievement_define unit in dbs)
			{
				db_manager.AddDbData(unit as db_base);
			}

		}

		public override void WriteProperties()
		{
			AchievementDefineList.Clear();

			List<db_achievement_define> db_list_tmp = db_manager.GetDataList();
			foreach (db_achievement_define ele in db_list_tmp)
			{
				AchievementDefine property_achievement_define = new AchievementDefine();
				property_achievement_define.FillByDb(ele);
				AchievementDefineList.Add(property_achievement_define);
			}
		}

		/// <summary>
		/// Linear search that returns the first entry whose Id equals key, or null if none matches,
		/// including before WriteProperties or DeSerialize has filled the list.
		/// </summary>
		public AchievementDefine GetPropertyByKeyName(AchievementType key)
		{
			AchievementDefine result = AchievementDefineList.Find((AchievementDefine tmp) =>
				{
					return tmp.Id == key;
				});

			return result;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)AchievementDefineList.Count);
			foreach (AchievementDefine data in AchievementDefineList)
			{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			int nCount = RecordHelper.ReadShort(stream);
			AchievementDefineList = new List<AchievementDefine>();
			for (int i = 0; i < nCount; ++i)
			{
				AchievementDefine data = new AchievementDefine();
				data.DeSerialize(stream);
				AchievementDefineList.Add(data);
			}
		}
	}
}
