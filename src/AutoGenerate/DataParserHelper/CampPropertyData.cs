/*
 * Holds the CampProperty table, keyed by Level and built from db_camp rows, and saves it as
 * binary. FillDbData stores rows in db_manager, and WriteProperties turns each one into a
 * CampProperty in CampPropertyList. Serialize and DeSerialize carry that list as a short count
 * followed by one record per entry.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class CampPropertyData : DataBase
	{
		public db_camp_manager db_manager = new db_camp_manager();

		public List<CampProperty> CampPropertyList = new List<CampProperty>();

		public CampPropertyData()
		{
		}

		public CampPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_camp tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			CampPropertyList.Clear();
			List<db_camp> dataList = db_manager.GetDataList();
			foreach (db_camp item in dataList)
			{
				CampProperty campProperty = new CampProperty();
				campProperty.FillByDb(item);
				CampPropertyList.Add(campProperty);
			}
		}

		public CampProperty GetPropertyByKeyName(int key)
		{
			// Key 4 finds the first CampProperty with Level 4 by linear scan. A missing level
			// gives the default value.
			CampProperty campProperty = CampPropertyList.Find((CampProperty tmp) => tmp.Level == key);
			return campProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)CampPropertyList.Count);
			foreach (CampProperty campPropertyData in CampPropertyList)
			{
				campPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			CampPropertyList = new List<CampProperty>();
			for (int i = 0; i < num; i++)
			{
				CampProperty item = new CampProperty();
				// Each entry reads its own bytes and advances the stream for the next one.
				item.DeSerialize(stream);
				CampPropertyList.Add(item);
			}
		}
	}
}
