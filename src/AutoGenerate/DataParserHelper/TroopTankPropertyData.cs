/*
 * Holds tank troop data as TroopTankProperty objects built from db_troop_tank rows, looked up by
 * Level and moved through a binary stream. Rows flow from FillDbData into db_manager, then
 * WriteProperties turns them into TroopTankPropertyList. Serialize and DeSerialize must agree on
 * the layout of a short count followed by each entry's record.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class TroopTankPropertyData : DataBase
	{
		public db_troop_tank_manager db_manager = new db_troop_tank_manager();
		public List<TroopTankProperty> TroopTankPropertyList = new List<TroopTankProperty>();

		public TroopTankPropertyData()
		{ }

		public TroopTankPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_troop_tank db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			// Clear before rebuilding so a second call does not double the entries.
			TroopTankPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempTroopTankProperty = new TroopTankProperty();
				tempTroopTankProperty.FillByDb(dbTemp);
				TroopTankPropertyList.Add(tempTroopTankProperty);
			}
		}

		public TroopTankProperty GetPropertyByKeyName(int key)
		{				
			var value = TroopTankPropertyList.Find(delegate(TroopTankProperty tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)TroopTankPropertyList.Count);
			foreach (var data in TroopTankPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			// A new list replaces the old one, so references taken to the previous list keep the
			// old entries; db_manager is left untouched.
			TroopTankPropertyList = new List<TroopTankProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempTroopTankProperty = new TroopTankProperty();
				tempTroopTankProperty.DeSerialize(stream);
				TroopTankPropertyList.Add(tempTroopTankProperty);
			}
		}
	}
}
