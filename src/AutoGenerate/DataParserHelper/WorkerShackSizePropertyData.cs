/*
 * Converts db_worker_shackSize rows into WorkerShackSizeProperty objects, keyed by Level, and
 * carries them through a MemoryStream. FillDbData stores rows in db_manager, and WriteProperties
 * rebuilds WorkerShackSizePropertyList from them in order. Serialization writes a short count
 * followed by one record per entry, and DeSerialize reads them back in the same sequence.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class WorkerShackSizePropertyData : DataBase
	{
		public db_worker_shackSize_manager db_manager = new db_worker_shackSize_manager();
		public List<WorkerShackSizeProperty> WorkerShackSizePropertyList = new List<WorkerShackSizeProperty>();

		public WorkerShackSizePropertyData()
		{ }

		public WorkerShackSizePropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// Each element is cast to db_worker_shackSize, and another subtype throws; db_manager
			// is not cleared first.
			foreach (db_worker_shackSize db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing keeps the list in step with the manager across repeated calls.
			WorkerShackSizePropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempWorkerShackSizeProperty = new WorkerShackSizeProperty();
				tempWorkerShackSizeProperty.FillByDb(dbTemp);
				WorkerShackSizePropertyList.Add(tempWorkerShackSizeProperty);
			}
		}

		public WorkerShackSizeProperty GetPropertyByKeyName(int key)
		{				
			var value = WorkerShackSizePropertyList.Find(delegate(WorkerShackSizeProperty tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Counts above 32767 do not survive the short cast.
			RecordHelper.WriteShort(stream,(short)WorkerShackSizePropertyList.Count);
			foreach (var data in WorkerShackSizePropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			// A zero or negative count leaves this fresh list empty.
			WorkerShackSizePropertyList = new List<WorkerShackSizeProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempWorkerShackSizeProperty = new WorkerShackSizeProperty();
				tempWorkerShackSizeProperty.DeSerialize(stream);
				WorkerShackSizePropertyList.Add(tempWorkerShackSizeProperty);
			}
		}
	}
}
