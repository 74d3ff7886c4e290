/*
 * Holds adornment definitions keyed by AdorningType rather than by an Id. FillDbData fills
 * db_manager with db_adorning_defines rows, WriteProperties turns them into AdorningDefines
 * objects, and GetPropertyByKeyName matches on each entry's AdorningType field. Serialize and
 * DeSerialize carry the list as a short count followed by each entry.
 */
namespace AutoGenerate.DataParserHelper
{
	using System.Collections.Generic;
	using System.IO;
	using System;
	using AutoGenerate.Type;
	using AutoGenerate.DbClass;
	using AutoGenerate.Data;


	
	[Serializable]
	public class AdorningDefinesData:DataBase
	{
		public db_adorning_defines_manager db_manager = new db_adorning_defines_manager();
		public List<AdorningDefines> AdorningDefinesList = new List<AdorningDefines>();

		public AdorningDefinesData()
			: base()
		{
		}
		public AdorningDefinesData(DataManager manager)
			: base(manager)
		{
		}

		public override void FillDbData(List<AutoGenerate.DbClass.db_base> dbs)
		{
		
			foreach (db_adorning_defines unit in dbs)
			{
				db_manager.AddDbData(unit as db_base);
			}

		}

		public override void WriteProperties()
		{
			AdorningDefinesList.Clear();

			List<db_adorning_defines> db_list_tmp = db_manager.GetDataList();
			foreach (db_adorning_defines ele in db_list_tmp)
			{
				AdorningDefines property_adorning_defines = new AdorningDefines();
				property_adorning_defines.FillByDb(ele);
				AdorningDefinesList.Add(property_adorning_defines);
			}
		}

		/// <summary>
		/// Compares AdorningType, so when two rows share a type the later one is unreachable here;
		/// returns null when no entry matches.
		/// </summary>
		public AdorningDefines GetPropertyByKeyName(AdorningType key)
		{
			AdorningDefines result = AdorningDefinesList.Find((AdorningDefines tmp) =>
				{
					return tmp.AdorningType == key;
				});

			return result;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)AdorningDefinesList.Count);
			foreach (AdorningDefines data in AdorningDefinesList)
			{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads the count first, then that many entries; a count of 0 leaves an empty list,
			// not null.
			int nCount = RecordHelper.ReadShort(stream);
			AdorningDefinesList = new List<AdorningDefines>();
			for (int i = 0; i < nCount; ++i)
			{
				AdorningDefines data = new AdorningDefines();
				data.DeSerialize(stream);
				AdorningDefinesList.Add(data);
			}
		}
	}
}
