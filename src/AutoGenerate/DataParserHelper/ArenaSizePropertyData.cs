/*
 * Maps db_arenaSize rows to ArenaSizeProperty objects keyed by Level and moves the resulting list
 * in and out of a binary stream. db_manager holds the rows gathered by FillDbData. WriteProperties
 * turns them into ArenaSizePropertyList, which GetPropertyByKeyName, Serialize and DeSerialize all
 * work on.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ArenaSizePropertyData : DataBase
	{
		public db_arenaSize_manager db_manager = new db_arenaSize_manager();

		public List<ArenaSizeProperty> ArenaSizePropertyList = new List<ArenaSizeProperty>();

		public ArenaSizePropertyData()
		{
		}

		public ArenaSizePropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_arenaSize tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			// Clearing first means two calls in a row give the same list, not a doubled one.
			ArenaSizePropertyList.Clear();
			List<db_arenaSize> dataList = db_manager.GetDataList();
			foreach (db_arenaSize item in dataList)
			{
				ArenaSizeProperty arenaSizeProperty = new ArenaSizeProperty();
				arenaSizeProperty.FillByDb(item);
				ArenaSizePropertyList.Add(arenaSizeProperty);
			}
		}

		public ArenaSizeProperty GetPropertyByKeyName(int key)
		{
			ArenaSizeProperty arenaSizeProperty = ArenaSizePropertyList.Find((ArenaSizeProperty tmp) => tmp.Level == key);
			return arenaSizeProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)ArenaSizePropertyList.Count);
			foreach (ArenaSizeProperty arenaSizePropertyData in ArenaSizePropertyList)
			{
				arenaSizePropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			// The count is read as a short to match Serialize. With 2 stored, two
			// ArenaSizeProperty objects each consume their own bytes from the stream in turn.
			int num = RecordHelper.ReadShort(stream);
			ArenaSizePropertyList = new List<ArenaSizeProperty>();
			for (int i = 0; i < num; i++)
			{
				ArenaSizeProperty item = new ArenaSizeProperty();
				item.DeSerialize(stream);
				ArenaSizePropertyList.Add(item);
			}
		}
	}
}
