/*
 * Copies one item_drop_setting record into an int Id and fourteen floats, then moves that row to
 * and from a MemoryStream through RecordHelper. FillByDb takes data from the database object,
 * while Serialize and DeSerialize are a matched pair working on the stream. Nothing in the stream
 * names a field, so the order both methods share is the whole record layout.
 */
namespace AutoGenerate.Data {
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;

	[Serializable]
	public class ItemDropSetting : PropertyBase
	{
		public int Id;
		public float RangeALuckMax;
		public float RangeCLuckMax;
		public float RangeCAdjust;
		public float ExpMax;
		public float ExpLow;
		public float RAdj;
		public float RareU;
		public float RareD;
		public float RareE;
		public float WallAdj;
		public float LvDrop;
		public float LvE;
		public float LuckDrop;
		public float LuckE;

		public void FillByDb(db_base data)
		{
			// The as cast gives null for any record that is not an item_drop_setting, so the next
			// line then throws NullReferenceException instead of leaving the object half filled.
			item_drop_setting realData = data as AutoGenerate.DbClass.item_drop_setting;
			Id = realData.Id;
			RangeALuckMax = realData.RangeALuckMax;
			RangeCLuckMax = realData.RangeCLuckMax;
			RangeCAdjust = realData.RangeCAdjust;
			ExpMax = realData.ExpMax;
			ExpLow = realData.ExpLow;
			RAdj = realData.RAdj;
			RareU = realData.RareU;
			RareD = realData.RareD;
			RareE = realData.RareE;
			WallAdj = realData.WallAdj;
			LvDrop = realData.LvDrop;
			LvE = realData.LvE;
			LuckDrop = realData.LuckDrop;
			LuckE = realData.LuckE;
		}

		public override void Serialize(MemoryStream stream)
		{
			// Id goes first as an int and the floats follow in declaration order. DeSerialize
			// reads them back in exactly this order, so adding, removing or moving a field means
			// changing both methods together, or every later value lands in the wrong field.
			RecordHelper.WriteInt(stream, Id);
			RecordHelper.WriteFloat(stream, RangeALuckMax);
			RecordHelper.WriteFloat(stream, RangeCLuckMax);
			RecordHelper.WriteFloat(stream, RangeCAdjust);
			RecordHelper.WriteFloat(stream, ExpMax);
			RecordHelper.WriteFloat(stream, ExpLow);
			RecordHelper.WriteFloat(stream, RAdj);
			RecordHelper.WriteFloat(stream, RareU);
			RecordHelper.WriteFloat(stream, RareD);
			RecordHelper.WriteFloat(stream, RareE);
			RecordHelper.WriteFloat(stream, WallAdj);
			RecordHelper.WriteFloat(stream, LvDrop);
			RecordHelper.WriteFloat(stream, LvE);
			RecordHelper.WriteFloat(stream, LuckDrop);
			RecordHelper.WriteFloat(stream, LuckE);
		}

		public override void DeSerialize(MemoryStream stream)
		{
			Id = RecordHelper.ReadInt(stream);
			RangeALuckMax = RecordHelper.ReadFloat(stream);
			RangeCLuckMax = RecordHelper.ReadFloat(stream);
			RangeCAdjust = RecordHelper.ReadFloat(stream);
			ExpMax = RecordHelper.ReadFloat(stream);
			ExpLow = RecordHelper.ReadFloat(stream);
			RAdj = RecordHelper.ReadFloat(stream);
			RareU = RecordHelper.ReadFloat(stream);
			RareD = RecordHelper.ReadFloat(stream);
			RareE = RecordHelper.ReadFloat(stream);
			WallAdj = RecordHelper.ReadFloat(stream);
			LvDrop = RecordHelper.ReadFloat(stream);
			LvE = RecordHelper.ReadFloat(stream);
			LuckDrop = RecordHelper.ReadFloat(stream);
			LuckE = RecordHelper.ReadFloat(stream);
		}
	}
}
