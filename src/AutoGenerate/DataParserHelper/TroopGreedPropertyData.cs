/*
 * Converts db_troop_greed rows into TroopGreedProperty objects and carries them through a binary
 * stream. FillDbData hands rows to db_manager, and WriteProperties rebuilds the list from the
 * manager. GetPropertyByKeyName searches that list by Level. Serialize writes a short count
 * followed by each entry's own record, and DeSerialize reads them back in the same order.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class TroopGreedPropertyData : DataBase
	{
		public db_troop_greed_manager db_manager = new db_troop_greed_manager();
		public List<TroopGreedProperty> TroopGreedPropertyList = new List<TroopGreedProperty>();

		public TroopGreedPropertyData()
		{ }

		public TroopGreedPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// The explicit loop type casts each element, so any other db_base subtype in dbs
			// throws InvalidCastException.
			foreach (db_troop_greed db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing first lets repeated calls rebuild the list instead of appending duplicates.
			TroopGreedPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempTroopGreedProperty = new TroopGreedProperty();
				tempTroopGreedProperty.FillByDb(dbTemp);
				TroopGreedPropertyList.Add(tempTroopGreedProperty);
			}
		}

		public TroopGreedProperty GetPropertyByKeyName(int key)
		{				
			var value = TroopGreedPropertyList.Find(delegate(TroopGreedProperty tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)TroopGreedPropertyList.Count);
			foreach (var data in TroopGreedPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			TroopGreedPropertyList = new List<TroopGreedProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempTroopGreedProperty = new TroopGreedProperty();
				tempTroopGreedProperty.DeSerialize(stream);
				TroopGreedPropertyList.Add(tempTroopGreedProperty);
			}
		}
	}
}
