/*
 * Keeps common quest target definitions as CommonQuestTargetDefine objects. Records arrive through
 * FillDbData into db_manager, and WriteProperties converts them into the list, so the two must be
 * called in that order for lookups to find anything. Serialize and DeSerialize move the list alone
 * through a stream, count first.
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
	public class CommonQuestTargetDefineData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_commonQuestTarget_define_manager db_manager = new db_commonQuestTarget_define_manager();
		public List<CommonQuestTargetDefine> CommonQuestTargetDefineList = new List<CommonQuestTargetDefine>();

		public CommonQuestTargetDefineData()
		{
			CommonQuestTargetDefineList = new List<CommonQuestTargetDefine>();
		}
		public CommonQuestTargetDefineData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			// The foreach casts each element to db_commonQuestTarget_define, throwing
			// InvalidCastException for any other type.
			foreach (db_commonQuestTarget_define db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			CommonQuestTargetDefineList.Clear();
			
			List<db_commonQuestTarget_define> commonQuestTargetDefineDbs = db_manager.GetDataList();
			foreach(db_commonQuestTarget_define commonQuestTargetDefineDb in commonQuestTargetDefineDbs)
			{
				// A fresh object per record, filled by FillByDb, keeps each list entry separate
				// from the others.
				CommonQuestTargetDefine commonQuestTargetDefine = new CommonQuestTargetDefine();
				
				commonQuestTargetDefine.FillByDb(commonQuestTargetDefineDb);
				
				CommonQuestTargetDefineList.Add(commonQuestTargetDefine);
			}
		}

		#endregion

		public CommonQuestTargetDefine GetPropertyByKeyName(int key)
		{
		   // First entry whose Id equals the key, else the default; the search is linear in the
		   // list size.
		   CommonQuestTargetDefine commonQuestTargetDefine =  CommonQuestTargetDefineList.Find(delegate(CommonQuestTargetDefine tmp){ return  tmp.Id == key;});
		   return commonQuestTargetDefine;
		}
		public override void Serialize(MemoryStream stream)
		{
			// The count goes out as a short, so more than 32767 targets cannot be read back as the
			// same count.
			RecordHelper.WriteShort(stream, (short)this.CommonQuestTargetDefineList.Count);
			foreach (CommonQuestTargetDefine temp in CommonQuestTargetDefineList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			int c = RecordHelper.ReadShort(stream);
			this.CommonQuestTargetDefineList = new List<CommonQuestTargetDefine>();
			for (int i = 0; i < c; i++)
			{
				CommonQuestTargetDefine lData = new CommonQuestTargetDefine();
				lData.DeSerialize(stream);
				this.CommonQuestTargetDefineList.Add(lData);
			}
		}
	}
}
