/*
 * Holds one in-app purchase configuration row as plain public fields, with nothing byte-encoded.
 * FillByDb copies a db_iap_config record. Serialize and DeSerialize move five strings and three
 * ints through RecordHelper in one shared order.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[System.Serializable]
	public class IAPConfig : PropertyBase
	{
		public string type_id;
		
		public string product_platform;
		
		public string product_id;
		
		public int gem;
		
		public string title;
		
		public int pp_money;
		
		public int item_type;
		
		public string item_param;
		
		public void FillByDb(db_base data)
		{
			// A null or non-db_iap_config argument leaves sourceData null, and the next line
			// throws before any field is set.
			db_iap_config sourceData = data as db_iap_config;
			type_id = sourceData.type_id;
			product_platform = sourceData.product_platform;
			product_id = sourceData.product_id;
			gem = sourceData.gem;
			title = sourceData.title;
			pp_money = sourceData.pp_money;
			item_type = sourceData.item_type;
			item_param = sourceData.item_param;
		}

		/// <summary>
		/// The order is type_id, product_platform, product_id, gem, title, pp_money, item_type,
		/// item_param. DeSerialize must use the same order and the same string or int reader at
		/// each position.
		/// </summary>
		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteString(stream, type_id);
			RecordHelper.WriteString(stream, product_platform);
			RecordHelper.WriteString(stream, product_id);
			RecordHelper.WriteInt(stream, gem);
			RecordHelper.WriteString(stream, title);
			RecordHelper.WriteInt(stream, pp_money);
			RecordHelper.WriteInt(stream, item_type);
			RecordHelper.WriteString(stream, item_param);
		}
		
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			type_id = RecordHelper.ReadString(stream);
			product_platform = RecordHelper.ReadString(stream);
			product_id = RecordHelper.ReadString(stream);
			gem = RecordHelper.ReadInt(stream);
			title = RecordHelper.ReadString(stream);
			pp_money = RecordHelper.ReadInt(stream);
			item_type = RecordHelper.ReadInt(stream);
			item_param = RecordHelper.ReadString(stream);
		}
	}
}
