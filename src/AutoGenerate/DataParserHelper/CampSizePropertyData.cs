/*
 * Converts db_campSize rows into CampSizeProperty objects keyed by Level and reads or writes them
 * through a MemoryStream. WriteProperties depends on FillDbData having loaded db_manager, while
 * DeSerialize builds CampSizePropertyList straight from the stream. GetPropertyByKeyName sees
 * whichever list was built last.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class CampSizePropertyData : DataBase
	{
		public db_campSize_manager db_manager = new db_campSize_manager();

		public List<CampSizeProperty> CampSizePropertyList = new List<CampSizeProperty>();

		public CampSizePropertyData()
		{
		}

		public CampSizePropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_campSize tmp in dbs)
			{
				// Rows go only into db_manager here. CampSizePropertyList stays unchanged until
				// WriteProperties runs.
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			CampSizePropertyList.Clear();
			List<db_campSize> dataList = db_manager.GetDataList();
			foreach (db_campSize item in dataList)
			{
				CampSizeProperty campSizeProperty = new CampSizeProperty();
				campSizeProperty.FillByDb(item);
				CampSizePropertyList.Add(campSizeProperty);
			}
		}

		public CampSizeProperty GetPropertyByKeyName(int key)
		{
			CampSizeProperty campSizeProperty = CampSizePropertyList.Find((CampSizeProperty tmp) => tmp.Level == key);
			return campSizeProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			// The count narrows to short, so 40000 entries would not round-trip. The prefix would
			// read back negative, and the loop in DeSerialize would not run.
			RecordHelper.WriteShort(stream, (short)CampSizePropertyList.Count);
			foreach (CampSizeProperty campSizePropertyData in CampSizePropertyList)
			{
				campSizePropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			CampSizePropertyList = new List<CampSizeProperty>();
			for (int i = 0; i < num; i++)
			{
				CampSizeProperty item = new CampSizeProperty();
				item.DeSerialize(stream);
				CampSizePropertyList.Add(item);
			}
		}
	}
}
