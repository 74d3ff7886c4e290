/*
 * Holds one VIP purchase item row as six int fields, filled from a db_vipItem record by FillByDb
 * and round-tripped through a MemoryStream by Serialize and DeSerialize in the fixed order Id,
 * PeriodDay, Cost, BackCrystalPerDay, BackCycleDay, BonusPointsForBought.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class VipItem : PropertyBase
	{
		//{ID}
		public int Id = 0;
		//{时间}
		public int PeriodDay = 0;
		//{消耗}
		public int Cost = 0;
		//{返还水晶数量/天}
		public int BackCrystalPerDay = 0;
		//{返还周期（天）}
		public int BackCycleDay = 0;
		//{单次购买增加积分}
		public int BonusPointsForBought = 0;
						
		/// <summary>
		/// data must be a db_vipItem, or the as-cast gives null and the first field read throws.
		/// </summary>
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_vipItem tmp_data = data as AutoGenerate.DbClass.db_vipItem;
			this.Id = tmp_data.Id;
			this.PeriodDay = tmp_data.PeriodDay;
			this.Cost = tmp_data.Cost;
			this.BackCrystalPerDay = tmp_data.BackCrystalPerDay;
			this.BackCycleDay = tmp_data.BackCycleDay;
			this.BonusPointsForBought = tmp_data.BonusPointsForBought;
			}
	
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Id);
			RecordHelper.WriteInt(stream, this.PeriodDay);
			RecordHelper.WriteInt(stream, this.Cost);
			RecordHelper.WriteInt(stream, this.BackCrystalPerDay);
			RecordHelper.WriteInt(stream, this.BackCycleDay);
			RecordHelper.WriteInt(stream, this.BonusPointsForBought);
		}		
	
		/// <summary>
		/// All six values are ints, so a reordering on either side goes unnoticed at runtime; keep
		/// this order identical to Serialize.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			this.Id = RecordHelper.ReadInt(stream);
			this.PeriodDay = RecordHelper.ReadInt(stream);
			this.Cost = RecordHelper.ReadInt(stream);
			this.BackCrystalPerDay = RecordHelper.ReadInt(stream);
			this.BackCycleDay = RecordHelper.ReadInt(stream);
			this.BonusPointsForBought = RecordHelper.ReadInt(stream);
		}
	}
}
