/*
 * Holds one drop rule, made of an ID, an ItemType and a Weight. It is copied from an
 * item_drop_rule record and streamed as three ints in that order.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[System.Serializable]
	public class ItemDropRule : PropertyBase
	{
		public int ID;
		
		public AutoGenerate.Type.ItemType Type;
		
		public int Weight;
		
		public void FillByDb(db_base data)
		{
			item_drop_rule sourceData = data as item_drop_rule;
			ID = sourceData.ID;
			Type = sourceData.Type;
			Weight = sourceData.Weight;
		}

		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, ID);
			RecordHelper.WriteInt(stream, (int)Type);
			RecordHelper.WriteInt(stream, Weight);
		}
		
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			ID = RecordHelper.ReadInt(stream);
			// The item type is stored as an int and cast back without a range check, so unknown
			// numbers pass through unchanged.
			Type = (AutoGenerate.Type.ItemType)RecordHelper.ReadInt(stream);
			Weight = RecordHelper.ReadInt(stream);
		}
	}
}
