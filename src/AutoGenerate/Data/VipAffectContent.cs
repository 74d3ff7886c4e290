/*
 * Holds one row of VIP level effects as plain public fields. FillByDb copies the row in from a
 * db_vipAffectContent record, and Serialize and DeSerialize move it to and from a MemoryStream.
 * Both stream methods visit the same nine fields in the same order, so that order is the record's
 * layout and the two must change together.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class VipAffectContent : PropertyBase
	{
		//{level}
		public int Level = 0;
		//{Points}
		public int Points = 0;
		//{Hero收益％}
		public float HeroPvpExpEnhance = 0.0f;
		//{Hero收益％增加次数／每日}
		public int HeroPvpExpEnhanceNumPerDay = 0;
		//{幸运增加}
		public int LuckyEnhance = 0;
		//{掠夺收益％}
		public float LootAmountEnhance = 0.0f;
		//{掠夺收益％增加次数／每日}
		public int LootAmountEnhanceNumPerDay = 0;
		//{登录返积分}
		public int BonusPointsForLoginPerDay = 0;
		//{到期扣积分}
		public int PenaltyPointsForExpirePerDay = 0;
						
		/// <summary>
		/// data must be a db_vipAffectContent; for any other type the as-cast yields null and the
		/// first field read throws NullReferenceException. Every field is overwritten, so no
		/// earlier value survives.
		/// </summary>
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_vipAffectContent tmp_data = data as AutoGenerate.DbClass.db_vipAffectContent;
			this.Level = tmp_data.Level;
			this.Points = tmp_data.Points;
			this.HeroPvpExpEnhance = tmp_data.HeroPvpExpEnhance;
			this.HeroPvpExpEnhanceNumPerDay = tmp_data.HeroPvpExpEnhanceNumPerDay;
			this.LuckyEnhance = tmp_data.LuckyEnhance;
			this.LootAmountEnhance = tmp_data.LootAmountEnhance;
			this.LootAmountEnhanceNumPerDay = tmp_data.LootAmountEnhanceNumPerDay;
			this.BonusPointsForLoginPerDay = tmp_data.BonusPointsForLoginPerDay;
			this.PenaltyPointsForExpirePerDay = tmp_data.PenaltyPointsForExpirePerDay;
			}
	
		/// <summary>
		/// The two float enhancements sit between int slots, so each must be written with
		/// WriteFloat and read with ReadFloat at the same position.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Points);
			RecordHelper.WriteFloat(stream, this.HeroPvpExpEnhance);
			RecordHelper.WriteInt(stream, this.HeroPvpExpEnhanceNumPerDay);
			RecordHelper.WriteInt(stream, this.LuckyEnhance);
			RecordHelper.WriteFloat(stream, this.LootAmountEnhance);
			RecordHelper.WriteInt(stream, this.LootAmountEnhanceNumPerDay);
			RecordHelper.WriteInt(stream, this.BonusPointsForLoginPerDay);
			RecordHelper.WriteInt(stream, this.PenaltyPointsForExpirePerDay);
		}		
	
		/// <summary>
		/// Reads fields in exactly the order Serialize wrote them; swapping any two int reads would
		/// load wrong values without raising an error.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Points = RecordHelper.ReadInt(stream);
			this.HeroPvpExpEnhance = RecordHelper.ReadFloat(stream);
			this.HeroPvpExpEnhanceNumPerDay = RecordHelper.ReadInt(stream);
			this.LuckyEnhance = RecordHelper.ReadInt(stream);
			this.LootAmountEnhance = RecordHelper.ReadFloat(stream);
			this.LootAmountEnhanceNumPerDay = RecordHelper.ReadInt(stream);
			this.BonusPointsForLoginPerDay = RecordHelper.ReadInt(stream);
			this.PenaltyPointsForExpirePerDay = RecordHelper.ReadInt(stream);
		}
	}
}
