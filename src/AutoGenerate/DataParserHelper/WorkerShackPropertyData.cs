/*
 * Builds WorkerShackProperty objects from db_worker_shack rows, looks them up by Level, and
 * streams them. Rows must go through FillDbData into db_manager before WriteProperties can turn
 * them into WorkerShackPropertyList. Serialize writes a short count followed by each entry's
 * record.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class WorkerShackPropertyData : DataBase
	{
		public db_worker_shack_manager db_manager = new db_worker_shack_manager();
		public List<WorkerShackProperty> WorkerShackPropertyList = new List<WorkerShackProperty>();

		public WorkerShackPropertyData()
		{ }

		public WorkerShackPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// The explicit cast to db_worker_shack throws for any other row type.
			foreach (db_worker_shack db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			WorkerShackPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempWorkerShackProperty = new WorkerShackProperty();
				tempWorkerShackProperty.FillByDb(dbTemp);
				WorkerShackPropertyList.Add(tempWorkerShackProperty);
			}
		}

		public WorkerShackProperty GetPropertyByKeyName(int key)
		{				
			var value = WorkerShackPropertyList.Find(delegate(WorkerShackProperty tmp) {
				// The first matching Level wins; a missing Level yields
				// default(WorkerShackProperty).
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)WorkerShackPropertyList.Count);
			foreach (var data in WorkerShackPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			// A new list is assigned, so earlier references to WorkerShackPropertyList still see
			// the old entries.
			WorkerShackPropertyList = new List<WorkerShackProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempWorkerShackProperty = new WorkerShackProperty();
				tempWorkerShackProperty.DeSerialize(stream);
				WorkerShackPropertyList.Add(tempWorkerShackProperty);
			}
		}
	}
}
