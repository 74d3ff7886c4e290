/*
 * Converts loot coefficient rows into Data.LootCoefProperty entries keyed by a Type.BuildingType
 * value. FillDbData stores db_LootCoef rows, WriteProperties fills LootCoefPropertyList from them,
 * and Serialize and DeSerialize stream that list.
 */
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class LootCoefPropertyData : DataBase
	{
		public DbClass.db_LootCoef_manager db_manager = new DbClass.db_LootCoef_manager();
		public List<Data.LootCoefProperty> LootCoefPropertyList = new List<Data.LootCoefProperty>();
			
		public LootCoefPropertyData()
		{
		}
			
		public LootCoefPropertyData(DataManager manager) : base(manager)
		{
		}
			
		public override void FillDbData(List<DbClass.db_base> dbs)
		{
			// Each element is cast to db_LootCoef; a different row type throws
			// InvalidCastException.
			foreach (DbClass.db_LootCoef item in dbs) {
				db_manager.AddDbData(item);
			}
		}
		
		public override void WriteProperties()
		{
			// Clearing before rebuilding prevents duplicates when this is called again.
			LootCoefPropertyList.Clear();
			List<DbClass.db_LootCoef> dataList = db_manager.GetDataList();
			foreach (DbClass.db_LootCoef item in dataList) {
				Data.LootCoefProperty lootcoefproperty = new Data.LootCoefProperty();
				lootcoefproperty.FillByDb(item);
				LootCoefPropertyList.Add(lootcoefproperty);
			}
		}
	
		public Data.LootCoefProperty GetPropertyByKeyName(Type.BuildingType key)
		{
			// Looks up by a BuildingType value rather than a numeric id, comparing with ==. The
			// first matching entry wins, and no match gives the default value.
			Data.LootCoefProperty result = LootCoefPropertyList.Find(delegate (Data.LootCoefProperty tmp) {
				return tmp.BuildingType == key;
			});
			return result;
		}
		
		public override void Serialize (MemoryStream stream)
		{
			// The list is written as a short count followed by each entry, so at most 32767
			// entries fit.
			RecordHelper.WriteShort(stream, (short)LootCoefPropertyList.Count);
			foreach (Data.LootCoefProperty data in LootCoefPropertyList) {
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize (MemoryStream stream)
		{
			// A new list is created, and a negative count read here results in an empty list.
			int count = (int)RecordHelper.ReadShort(stream);
			LootCoefPropertyList = new List<Data.LootCoefProperty>();
			for (int i = 0; i < count; i++) {
				Data.LootCoefProperty data = new Data.LootCoefProperty();
				data.DeSerialize (stream);
				LootCoefPropertyList.Add (data);
			}
		}
	}
}
