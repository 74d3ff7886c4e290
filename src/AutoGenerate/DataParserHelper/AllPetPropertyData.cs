/*
 * Turns raw db_all_pet rows into AllPetProperty objects and moves that list to and from a binary
 * stream. FillDbData hands rows to db_manager, WriteProperties rebuilds AllPetPropertyList from
 * what the manager returns, and GetPropertyByKeyName searches that list. WriteProperties or
 * DeSerialize must therefore run before lookups find anything.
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
	public class AllPetPropertyData : DataBase
	{
		public db_all_pet_manager db_manager = new db_all_pet_manager();

		public List<AllPetProperty> AllPetPropertyList = new List<AllPetProperty>();

		public AllPetPropertyData()
		{
		}

		public AllPetPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			// The typed foreach casts each db_base, so an element of any other type throws
			// InvalidCastException.
			foreach (db_all_pet tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			AllPetPropertyList.Clear();
			List<db_all_pet> dataList = db_manager.GetDataList();
			foreach (db_all_pet item in dataList)
			{
				AllPetProperty allPetProperty = new AllPetProperty();
				allPetProperty.FillByDb(item);
				AllPetPropertyList.Add(allPetProperty);
			}
		}

		public AllPetProperty GetPropertyByKeyName(PetName key)
		{
			// This is a linear scan by PetName in list order. If two entries share a name the
			// first one wins, and no match gives the default value.
			AllPetProperty allPetProperty = AllPetPropertyList.Find((AllPetProperty tmp) => tmp.PetName == key);
			return allPetProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)AllPetPropertyList.Count);
			foreach (AllPetProperty allPetPropertyData in AllPetPropertyList)
			{
				allPetPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			AllPetPropertyList = new List<AllPetProperty>();
			for (int i = 0; i < num; i++)
			{
				AllPetProperty item = new AllPetProperty();
				item.DeSerialize(stream);
				AllPetPropertyList.Add(item);
			}
		}
	}
}
