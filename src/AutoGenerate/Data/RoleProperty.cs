/*
 * Holds one role-wide settings row: inventory capacities, the PVP search cost values and two
 * experience ratios. It is copied from a db_RoleProperty record and round-tripped through a
 * MemoryStream with RecordHelper as five ints followed by two floats. Serialize and DeSerialize
 * list the fields in the same order, which the stream depends on because it stores values only by
 * position.
 */
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class RoleProperty : PropertyBase
	{
		/// <summary>
		/// 【int】ID
		/// </summary>
		public int Id;		
		/// <summary>
		/// 【int】基础初始背包容量上限
		/// </summary>
		public int InventoryMin;		
		/// <summary>
		/// 【int】基础初始背包容量
		/// </summary>
		public int InventoryMax;		
		/// <summary>
		/// 【int】PVP每次搜索需消耗体力
		/// </summary>
		public int PVPSearchCostInitial;		
		/// <summary>
		/// 【int】每级提升的（1）：PVP进入百分比
		/// </summary>
		public int PVPSearchCostDelta;		
		/// <summary>
		/// 【float】（1）：hero等级上限/英雄产量比例
		/// </summary>
		public float ExpRatioHeroYield;		
		/// <summary>
		/// 【float】（1）：soldier等级上限/士兵产量比例
		/// </summary>
		public float ExpRatioSoldierYield;		
		public RoleProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			// If data is not a db_RoleProperty, dbInfo is null and the first field copy throws.
			db_RoleProperty dbInfo = data as db_RoleProperty;
			this.Id = dbInfo.Id;
			this.InventoryMin = dbInfo.InventoryMin;
			this.InventoryMax = dbInfo.InventoryMax;
			this.PVPSearchCostInitial = dbInfo.PVPSearchCostInitial;
			this.PVPSearchCostDelta = dbInfo.PVPSearchCostDelta;
			this.ExpRatioHeroYield = dbInfo.ExpRatioHeroYield;
			this.ExpRatioSoldierYield = dbInfo.ExpRatioSoldierYield;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Id);
			RecordHelper.WriteInt(stream,this.InventoryMin);
			RecordHelper.WriteInt(stream,this.InventoryMax);
			RecordHelper.WriteInt(stream,this.PVPSearchCostInitial);
			RecordHelper.WriteInt(stream,this.PVPSearchCostDelta);
			// The two ratio floats follow the five ints, and DeSerialize must read them with
			// ReadFloat at these same two positions.
			RecordHelper.WriteFloat(stream,this.ExpRatioHeroYield);
			RecordHelper.WriteFloat(stream,this.ExpRatioSoldierYield);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Id = RecordHelper.ReadInt(stream);
			this.InventoryMin = RecordHelper.ReadInt(stream);
			this.InventoryMax = RecordHelper.ReadInt(stream);
			this.PVPSearchCostInitial = RecordHelper.ReadInt(stream);
			this.PVPSearchCostDelta = RecordHelper.ReadInt(stream);
			this.ExpRatioHeroYield = RecordHelper.ReadFloat(stream);
			this.ExpRatioSoldierYield = RecordHelper.ReadFloat(stream);
		}
	}
}
