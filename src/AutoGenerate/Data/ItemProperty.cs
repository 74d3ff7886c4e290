/*
 * Copies one item_property record, made of ints, strings and two enums, into public fields. It
 * then exchanges that row with a MemoryStream as a flat binary record through RecordHelper.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;

	[Serializable]
	public class ItemProperty : PropertyBase
	{
		public int Id;
		public string ItemName;
		public ItemType Type;
		public string Icon;
		public int OverlayLimit;
		public ItemRelevaceType RelevanceType;
		public int RelevanceId;
		public string Parameters;
		public int Weight;
		public int Rare;
		public string Description;
		public int Sort;

		public void FillByDb(db_base data)
		{
			// Any record of another type leaves realData null, so the first field read throws
			// NullReferenceException.
			item_property realData = data as AutoGenerate.DbClass.item_property;
			Id = realData.Id;
			ItemName = realData.ItemName;
			Type = realData.Type;
			Icon = realData.Icon;
			OverlayLimit = realData.OverlayLimit;
			RelevanceType = realData.RelevanceType;
			RelevanceId = realData.RelevanceId;
			Parameters = realData.Parameters;
			Weight = realData.Weight;
			Rare = realData.Rare;
			Description = realData.Description;
			Sort = realData.Sort;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Field order here is the record layout and mirrors DeSerialize line for line. Because
			// strings and ints are interleaved, reordering only one method shifts every later
			// read.
			RecordHelper.WriteInt(stream, Id);
			RecordHelper.WriteString(stream, ItemName);
			// Type is stored as its underlying int. DeSerialize casts the int back without
			// checking it, so an int that matches no named ItemType member still becomes an
			// ItemType value, and the same holds for RelevanceType.
			RecordHelper.WriteInt(stream, (int)Type);
			RecordHelper.WriteString(stream, Icon);
			RecordHelper.WriteInt(stream, OverlayLimit);
			RecordHelper.WriteInt(stream, (int)RelevanceType);
			RecordHelper.WriteInt(stream, RelevanceId);
			RecordHelper.WriteString(stream, Parameters);
			RecordHelper.WriteInt(stream, Weight);
			RecordHelper.WriteInt(stream, Rare);
			RecordHelper.WriteString(stream, Description);
			RecordHelper.WriteInt(stream, Sort);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Id = RecordHelper.ReadInt(stream);
			ItemName = RecordHelper.ReadString(stream);
			Type = (ItemType)RecordHelper.ReadInt(stream);
			Icon = RecordHelper.ReadString(stream);
			OverlayLimit = RecordHelper.ReadInt(stream);
			RelevanceType = (ItemRelevaceType)RecordHelper.ReadInt(stream);
			RelevanceId = RecordHelper.ReadInt(stream);
			Parameters = RecordHelper.ReadString(stream);
			Weight = RecordHelper.ReadInt(stream);
			Rare = RecordHelper.ReadInt(stream);
			Description = RecordHelper.ReadString(stream);
			Sort = RecordHelper.ReadInt(stream);
		}
	}
}
