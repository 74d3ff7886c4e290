/*
 * Converts db_vipItem rows into VipItem objects, finds them by Id, and moves the list through a
 * binary stream. FillDbData fills db_manager, WriteProperties copies its rows into VipItemList,
 * and Serialize writes a short count followed by each item's record for DeSerialize to read back.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class VipItemData : DataBase
	{
		public db_vipItem_manager db_manager = new db_vipItem_manager();
		public List<VipItem> VipItemList = new List<VipItem>();

		public VipItemData()
		{ }

		public VipItemData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_vipItem db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			VipItemList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempVipItem = new VipItem();
				tempVipItem.FillByDb(dbTemp);
				VipItemList.Add(tempVipItem);
			}
		}

		public VipItem GetPropertyByKeyName(int key)
		{				
			// Unlike the Level-keyed tables, this search matches Id. With Ids 3 and 7, key 7
			// returns the second item, and key 4 returns default(VipItem).
			var value = VipItemList.Find(delegate(VipItem tmp) {
				return tmp.Id == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream,(short)VipItemList.Count);
			foreach (var data in VipItemList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			// A fresh list replaces the previous one rather than clearing it.
			VipItemList = new List<VipItem>();
            for (var i = 0; i < count; i++)
			{
				var tempVipItem = new VipItem();
				tempVipItem.DeSerialize(stream);
				VipItemList.Add(tempVipItem);
			}
		}
	}
}
