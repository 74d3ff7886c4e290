/*
 * Builds the BarracksProperty table from db_barracks rows and stores or restores it as binary
 * data. FillDbData gives rows to db_manager, and WriteProperties copies each row into a new
 * BarracksProperty via FillByDb. The resulting BarracksPropertyList is what lookups by Level and
 * both stream methods use.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class BarracksPropertyData : DataBase
	{
		public db_barracks_manager db_manager = new db_barracks_manager();

		public List<BarracksProperty> BarracksPropertyList = new List<BarracksProperty>();

		public BarracksPropertyData()
		{
		}

		public BarracksPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_barracks tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			BarracksPropertyList.Clear();
			List<db_barracks> dataList = db_manager.GetDataList();
			foreach (db_barracks item in dataList)
			{
				BarracksProperty barracksProperty = new BarracksProperty();
				// Each row gets its own new BarracksProperty, so no two list entries share an
				// instance.
				barracksProperty.FillByDb(item);
				BarracksPropertyList.Add(barracksProperty);
			}
		}

		/// <summary>
		/// Returns the first entry with a matching Level, or the default value when none matches.
		/// </summary>
		public BarracksProperty GetPropertyByKeyName(int key)
		{
			BarracksProperty barracksProperty = BarracksPropertyList.Find((BarracksProperty tmp) => tmp.Level == key);
			return barracksProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			// The short cast limits a count that reads back correctly to 32767 entries.
			RecordHelper.WriteShort(stream, (short)BarracksPropertyList.Count);
			foreach (BarracksProperty barracksPropertyData in BarracksPropertyList)
			{
				barracksPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			BarracksPropertyList = new List<BarracksProperty>();
			for (int i = 0; i < num; i++)
			{
				BarracksProperty item = new BarracksProperty();
				item.DeSerialize(stream);
				BarracksPropertyList.Add(item);
			}
		}
	}
}
