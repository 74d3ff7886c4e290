/*
 * Turns db_barracksSize rows into BarracksSizeProperty objects indexed by Level and saves them to
 * or loads them from a MemoryStream. Call FillDbData and then WriteProperties to build
 * BarracksSizePropertyList from db_manager. Serialize and DeSerialize then carry that list, and
 * DeSerialize leaves db_manager untouched.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class BarracksSizePropertyData : DataBase
	{
		public db_barracksSize_manager db_manager = new db_barracksSize_manager();

		public List<BarracksSizeProperty> BarracksSizePropertyList = new List<BarracksSizeProperty>();

		public BarracksSizePropertyData()
		{
		}

		public BarracksSizePropertyData(DataManager manager) : base(manager)
		{
		}

		/// <summary>
		/// The typed foreach casts each db_base to db_barracksSize. A list holding any other row
		/// type throws partway through, after the earlier rows have already been added.
		/// </summary>
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_barracksSize tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			BarracksSizePropertyList.Clear();
			List<db_barracksSize> dataList = db_manager.GetDataList();
			foreach (db_barracksSize item in dataList)
			{
				BarracksSizeProperty barracksSizeProperty = new BarracksSizeProperty();
				barracksSizeProperty.FillByDb(item);
				BarracksSizePropertyList.Add(barracksSizeProperty);
			}
		}

		public BarracksSizeProperty GetPropertyByKeyName(int key)
		{
			BarracksSizeProperty barracksSizeProperty = BarracksSizePropertyList.Find((BarracksSizeProperty tmp) => tmp.Level == key);
			return barracksSizeProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)BarracksSizePropertyList.Count);
			foreach (BarracksSizeProperty barracksSizePropertyData in BarracksSizePropertyList)
			{
				barracksSizePropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			// A count of 0 yields an empty list. The stream position must sit at the start of this
			// block when the method is called.
			int num = RecordHelper.ReadShort(stream);
			BarracksSizePropertyList = new List<BarracksSizeProperty>();
			for (int i = 0; i < num; i++)
			{
				BarracksSizeProperty item = new BarracksSizeProperty();
				item.DeSerialize(stream);
				BarracksSizePropertyList.Add(item);
			}
		}
	}
}
