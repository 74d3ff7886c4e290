/*
 * Builds BuildingDefines objects from db_building_defines rows and keeps them in
 * BuildingDefinesList, looked up by BuildingType and written to or read from a binary stream.
 * db_manager collects rows in FillDbData, and WriteProperties rebuilds the list from them.
 * Serialize and DeSerialize use a short count followed by each entry's record.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using AutoGenerate.Type;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class BuildingDefinesData : DataBase
	{
		public db_building_defines_manager db_manager = new db_building_defines_manager();

		public List<BuildingDefines> BuildingDefinesList = new List<BuildingDefines>();

		public BuildingDefinesData()
		{
		}

		public BuildingDefinesData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_building_defines tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			BuildingDefinesList.Clear();
			List<db_building_defines> dataList = db_manager.GetDataList();
			foreach (db_building_defines item in dataList)
			{
				BuildingDefines buildingDefines = new BuildingDefines();
				buildingDefines.FillByDb(item);
				BuildingDefinesList.Add(buildingDefines);
			}
		}

		/// <summary>
		/// Compares BuildingType with ==, so the first entry of that type is returned and any later
		/// entry of the same type is never reached.
		/// </summary>
		public BuildingDefines GetPropertyByKeyName(BuildingType key)
		{
			BuildingDefines buildingDefines = BuildingDefinesList.Find((BuildingDefines tmp) => tmp.BuildingType == key);
			return buildingDefines;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)BuildingDefinesList.Count);
			foreach (BuildingDefines buildingDefinesData in BuildingDefinesList)
			{
				buildingDefinesData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			// Replaces the list instance, discarding whatever WriteProperties built earlier.
			BuildingDefinesList = new List<BuildingDefines>();
			for (int i = 0; i < num; i++)
			{
				BuildingDefines item = new BuildingDefines();
				item.DeSerialize(stream);
				BuildingDefinesList.Add(item);
			}
		}
	}
}
