/*
 * Builds the TroopSniperProperty list from db_troop_sniper rows and streams it. FillDbData feeds
 * db_manager, and WriteProperties converts the manager's rows one by one in list order. The
 * Serialize/DeSerialize pair uses a short count prefix followed by each entry's record.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class TroopSniperPropertyData : DataBase
	{
		public db_troop_sniper_manager db_manager = new db_troop_sniper_manager();
		public List<TroopSniperProperty> TroopSniperPropertyList = new List<TroopSniperProperty>();

		public TroopSniperPropertyData()
		{ }

		public TroopSniperPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_troop_sniper db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			TroopSniperPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempTroopSniperProperty = new TroopSniperProperty();
				tempTroopSniperProperty.FillByDb(dbTemp);
				TroopSniperPropertyList.Add(tempTroopSniperProperty);
			}
		}

		public TroopSniperProperty GetPropertyByKeyName(int key)
		{				
			// Linear search that returns the first entry whose Level equals key. With Levels 1, 2,
			// 2, a key of 2 yields the first Level-2 entry, and a key of 5 yields
			// default(TroopSniperProperty).
			var value = TroopSniperPropertyList.Find(delegate(TroopSniperProperty tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			// The count is cast to short, so it round-trips only for lists of up to 32767 entries.
			RecordHelper.WriteShort(stream,(short)TroopSniperPropertyList.Count);
			foreach (var data in TroopSniperPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			TroopSniperPropertyList = new List<TroopSniperProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempTroopSniperProperty = new TroopSniperProperty();
				tempTroopSniperProperty.DeSerialize(stream);
				TroopSniperPropertyList.Add(tempTroopSniperProperty);
			}
		}
	}
}
