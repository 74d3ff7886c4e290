/*
 * Turns db_troop_worker rows into TroopWorkerProperty objects, finds them by Level and writes them
 * to or reads them from a MemoryStream. Rows must reach db_manager through FillDbData before
 * WriteProperties can convert them. The stream form is a short count followed by one record per
 * entry.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class TroopWorkerPropertyData : DataBase
	{
		public db_troop_worker_manager db_manager = new db_troop_worker_manager();
		public List<TroopWorkerProperty> TroopWorkerPropertyList = new List<TroopWorkerProperty>();

		public TroopWorkerPropertyData()
		{ }

		public TroopWorkerPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// Each element is cast to db_troop_worker by the loop, and another subtype throws;
			// existing manager rows are not cleared here.
			foreach (db_troop_worker db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			TroopWorkerPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempTroopWorkerProperty = new TroopWorkerProperty();
				tempTroopWorkerProperty.FillByDb(dbTemp);
				TroopWorkerPropertyList.Add(tempTroopWorkerProperty);
			}
		}

		public TroopWorkerProperty GetPropertyByKeyName(int key)
		{				
			var value = TroopWorkerPropertyList.Find(delegate(TroopWorkerProperty tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)TroopWorkerPropertyList.Count);
			foreach (var data in TroopWorkerPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			// A zero or negative count leaves the list empty. Each entry then reads its own
			// fields, so the stream must hold exactly what Serialize wrote, in the same order.
			var count = RecordHelper.ReadShort(stream);
			TroopWorkerPropertyList = new List<TroopWorkerProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempTroopWorkerProperty = new TroopWorkerProperty();
				tempTroopWorkerProperty.DeSerialize(stream);
				TroopWorkerPropertyList.Add(tempTroopWorkerProperty);
			}
		}
	}
}
