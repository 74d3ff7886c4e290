/*
 * Converts db_bullet_settings rows into BulletProperty objects keyed by BulletName and moves them
 * through a MemoryStream. FillDbData loads db_manager, WriteProperties fills BulletPropertyList
 * from it, and Serialize writes that list out. DeSerialize refills BulletPropertyList directly
 * from a stream, so either path prepares the list for lookups.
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
	public class BulletPropertyData : DataBase
	{
		public db_bullet_settings_manager db_manager = new db_bullet_settings_manager();

		public List<BulletProperty> BulletPropertyList = new List<BulletProperty>();

		public BulletPropertyData()
		{
		}

		public BulletPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_bullet_settings tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			// Clears before refilling so the list mirrors db_manager exactly. Entries keep the
			// order in which GetDataList returns them.
			BulletPropertyList.Clear();
			List<db_bullet_settings> dataList = db_manager.GetDataList();
			foreach (db_bullet_settings item in dataList)
			{
				BulletProperty bulletProperty = new BulletProperty();
				bulletProperty.FillByDb(item);
				BulletPropertyList.Add(bulletProperty);
			}
		}

		/// <summary>
		/// Returns the first entry whose BulletName equals key, or the default value when none
		/// does.
		/// </summary>
		public BulletProperty GetPropertyByKeyName(BulletName key)
		{
			BulletProperty bulletProperty = BulletPropertyList.Find((BulletProperty tmp) => tmp.BulletName == key);
			return bulletProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)BulletPropertyList.Count);
			foreach (BulletProperty bulletPropertyData in BulletPropertyList)
			{
				bulletPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			// Reads a short count, matching the prefix Serialize writes.
			int num = RecordHelper.ReadShort(stream);
			BulletPropertyList = new List<BulletProperty>();
			for (int i = 0; i < num; i++)
			{
				BulletProperty item = new BulletProperty();
				item.DeSerialize(stream);
				BulletPropertyList.Add(item);
			}
		}
	}
}
