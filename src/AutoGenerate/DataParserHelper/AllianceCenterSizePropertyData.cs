/*
 * Converts db_alliance_centerSize rows into AllianceCenterSizeProperty objects keyed by Level and
 * persists them in a binary stream. Rows pass through FillDbData into db_manager, and
 * WriteProperties turns the manager's rows into AllianceCenterSizePropertyList. Serialize writes
 * that list, and DeSerialize rebuilds it directly without touching db_manager.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class AllianceCenterSizePropertyData : DataBase
	{
		public db_alliance_centerSize_manager db_manager = new db_alliance_centerSize_manager();

		public List<AllianceCenterSizeProperty> AllianceCenterSizePropertyList = new List<AllianceCenterSizeProperty>();

		public AllianceCenterSizePropertyData()
		{
		}

		public AllianceCenterSizePropertyData(DataManager manager) : base(manager)
		{
		}

		/// <summary>
		/// Only adds rows to db_manager, and nothing in this class clears it. Each element must be
		/// a db_alliance_centerSize or the cast in the loop throws.
		/// </summary>
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_alliance_centerSize tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			AllianceCenterSizePropertyList.Clear();
			List<db_alliance_centerSize> dataList = db_manager.GetDataList();
			foreach (db_alliance_centerSize item in dataList)
			{
				AllianceCenterSizeProperty allianceCenterSizeProperty = new AllianceCenterSizeProperty();
				allianceCenterSizeProperty.FillByDb(item);
				AllianceCenterSizePropertyList.Add(allianceCenterSizeProperty);
			}
		}

		public AllianceCenterSizeProperty GetPropertyByKeyName(int key)
		{
			AllianceCenterSizeProperty allianceCenterSizeProperty = AllianceCenterSizePropertyList.Find((AllianceCenterSizeProperty tmp) => tmp.Level == key);
			return allianceCenterSizeProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)AllianceCenterSizePropertyList.Count);
			foreach (AllianceCenterSizeProperty allianceCenterSizePropertyData in AllianceCenterSizePropertyList)
			{
				allianceCenterSizePropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			// Must read exactly what Serialize wrote: a short count, then that many records in
			// order. A count of 0 or below leaves the list empty.
			int num = RecordHelper.ReadShort(stream);
			AllianceCenterSizePropertyList = new List<AllianceCenterSizeProperty>();
			for (int i = 0; i < num; i++)
			{
				AllianceCenterSizeProperty item = new AllianceCenterSizeProperty();
				item.DeSerialize(stream);
				AllianceCenterSizePropertyList.Add(item);
			}
		}
	}
}
