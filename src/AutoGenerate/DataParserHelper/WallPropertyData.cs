/*
 * Builds WallProperty objects from db_wall rows, looks them up by Level, and streams them.
 * FillDbData passes rows to db_manager, and WriteProperties converts the manager's list in order.
 * Serialize writes a short count followed by each entry's own record, which DeSerialize reads back
 * in sequence.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class WallPropertyData : DataBase
	{
		public db_wall_manager db_manager = new db_wall_manager();
		public List<WallProperty> WallPropertyList = new List<WallProperty>();

		public WallPropertyData()
		{ }

		public WallPropertyData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			// Each element is cast to db_wall; another row type throws InvalidCastException.
			foreach (db_wall db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			WallPropertyList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempWallProperty = new WallProperty();
				tempWallProperty.FillByDb(dbTemp);
				WallPropertyList.Add(tempWallProperty);
			}
		}

		public WallProperty GetPropertyByKeyName(int key)
		{				
			var value = WallPropertyList.Find(delegate(WallProperty tmp) {
				// The first entry with a matching Level wins when Levels repeat.
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)WallPropertyList.Count);
			foreach (var data in WallPropertyList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			// A count of zero yields an empty list without touching the stream further.
			var count = RecordHelper.ReadShort(stream);
			WallPropertyList = new List<WallProperty>();
            for (var i = 0; i < count; i++)
			{
				var tempWallProperty = new WallProperty();
				tempWallProperty.DeSerialize(stream);
				WallPropertyList.Add(tempWallProperty);
			}
		}
	}
}
