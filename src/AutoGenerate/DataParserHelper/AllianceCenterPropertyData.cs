/*
 * Holds the AllianceCenterProperty table, keyed by Level, built from db_alliance_center rows and
 * written or read as binary. FillDbData feeds db_manager, and WriteProperties converts the
 * manager's rows into AllianceCenterPropertyList. Serialize and DeSerialize carry that list.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class AllianceCenterPropertyData : DataBase
	{
		public db_alliance_center_manager db_manager = new db_alliance_center_manager();

		public List<AllianceCenterProperty> AllianceCenterPropertyList = new List<AllianceCenterProperty>();

		public AllianceCenterPropertyData()
		{
		}

		public AllianceCenterPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_alliance_center tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			AllianceCenterPropertyList.Clear();
			List<db_alliance_center> dataList = db_manager.GetDataList();
			foreach (db_alliance_center item in dataList)
			{
				AllianceCenterProperty allianceCenterProperty = new AllianceCenterProperty();
				allianceCenterProperty.FillByDb(item);
				AllianceCenterPropertyList.Add(allianceCenterProperty);
			}
		}

		/// <summary>
		/// Matches on Level, not on list index. Key 3 returns the first entry with Level 3 wherever
		/// it sits, or the default value when no entry has it.
		/// </summary>
		public AllianceCenterProperty GetPropertyByKeyName(int key)
		{
			AllianceCenterProperty allianceCenterProperty = AllianceCenterPropertyList.Find((AllianceCenterProperty tmp) => tmp.Level == key);
			return allianceCenterProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)AllianceCenterPropertyList.Count);
			foreach (AllianceCenterProperty allianceCenterPropertyData in AllianceCenterPropertyList)
			{
				allianceCenterPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			// A new list is assigned rather than the old one cleared, so a caller still holding
			// the previous list keeps its old contents.
			AllianceCenterPropertyList = new List<AllianceCenterProperty>();
			for (int i = 0; i < num; i++)
			{
				AllianceCenterProperty item = new AllianceCenterProperty();
				item.DeSerialize(stream);
				AllianceCenterPropertyList.Add(item);
			}
		}
	}
}
