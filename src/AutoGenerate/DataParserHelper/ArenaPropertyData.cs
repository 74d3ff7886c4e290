/*
 * Loads ArenaProperty entries from db_arena rows and keeps them in ArenaPropertyList, which can be
 * written to and read from a MemoryStream. WriteProperties must follow FillDbData for the list to
 * reflect the rows. DeSerialize fills the list straight from the stream instead.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ArenaPropertyData : DataBase
	{
		public db_arena_manager db_manager = new db_arena_manager();

		public List<ArenaProperty> ArenaPropertyList = new List<ArenaProperty>();

		public ArenaPropertyData()
		{
		}

		public ArenaPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_arena tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			ArenaPropertyList.Clear();
			List<db_arena> dataList = db_manager.GetDataList();
			foreach (db_arena item in dataList)
			{
				ArenaProperty arenaProperty = new ArenaProperty();
				arenaProperty.FillByDb(item);
				ArenaPropertyList.Add(arenaProperty);
			}
		}

		/// <summary>
		/// Searches ArenaPropertyList by Level in list order. A key absent from the data returns
		/// the default value, so callers must check the result.
		/// </summary>
		public ArenaProperty GetPropertyByKeyName(int key)
		{
			ArenaProperty arenaProperty = ArenaPropertyList.Find((ArenaProperty tmp) => tmp.Level == key);
			return arenaProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Writes a short count followed by each entry's own record, and DeSerialize relies on
			// this layout.
			RecordHelper.WriteShort(stream, (short)ArenaPropertyList.Count);
			foreach (ArenaProperty arenaPropertyData in ArenaPropertyList)
			{
				arenaPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			ArenaPropertyList = new List<ArenaProperty>();
			for (int i = 0; i < num; i++)
			{
				ArenaProperty item = new ArenaProperty();
				item.DeSerialize(stream);
				ArenaPropertyList.Add(item);
			}
		}
	}
}
