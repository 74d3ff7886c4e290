/*
 * Builds VipAffectContent objects from db_vipAffectContent rows and streams them. FillDbData
 * stores rows in db_manager, WriteProperties converts them in the manager's order, and
 * GetPropertyByKeyName matches on Level. Serialization writes a short count, then each entry
 * serializes itself, and DeSerialize mirrors that sequence.
 */
using System.Collections.Generic;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class VipAffectContentData : DataBase
	{
		public db_vipAffectContent_manager db_manager = new db_vipAffectContent_manager();
		public List<VipAffectContent> VipAffectContentList = new List<VipAffectContent>();

		public VipAffectContentData()
		{ }

		public VipAffectContentData(DataManager manager) : base(manager)
		{ }

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_vipAffectContent db_data in dbs)
		{
				db_manager.AddDbData(db_data);
			}
		}
		
		public override void WriteProperties()
		{
			// Emptying the list first keeps it an exact copy of the manager's current rows.
			VipAffectContentList.Clear();
			var dataInDbs = db_manager.GetDataList();
	
			foreach (var dbTemp in dataInDbs)
		{
				var tempVipAffectContent = new VipAffectContent();
				tempVipAffectContent.FillByDb(dbTemp);
				VipAffectContentList.Add(tempVipAffectContent);
			}
		}

		public VipAffectContent GetPropertyByKeyName(int key)
		{				
			// Returns the first entry whose Level equals key, or default(VipAffectContent) when
			// none does, scanning the whole list each call.
			var value = VipAffectContentList.Find(delegate(VipAffectContent tmp) {
				return tmp.Level == key;
			});
			return value;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Casting Count to short limits the round-trip to 32767 entries.
			RecordHelper.WriteShort(stream,(short)VipAffectContentList.Count);
			foreach (var data in VipAffectContentList)
		{
				data.Serialize(stream);
			}
		}
		
		public override void DeSerialize(MemoryStream stream)
		{
			var count = RecordHelper.ReadShort(stream);
			VipAffectContentList = new List<VipAffectContent>();
            for (var i = 0; i < count; i++)
			{
				var tempVipAffectContent = new VipAffectContent();
				tempVipAffectContent.DeSerialize(stream);
				VipAffectContentList.Add(tempVipAffectContent);
			}
		}
	}
}
