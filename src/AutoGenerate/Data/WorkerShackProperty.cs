/*
 * Describes one worker shack level, laid out like the wall record but with its upgrade cost in
 * crystal. Level, UpgradingCostCrystal, UpgradingTime and MainBuildingLv are plain fields, and
 * Hitpoints and Exp are held only as BufferBite byte arrays. FillByDb loads a db_worker_shack
 * record; Serialize and DeSerialize write and read the six ints in one order.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class WorkerShackProperty : PropertyBase
	{
		//{level}
		public int Level = 0;
		//{生命}
		
		private byte[] _HitpointsBytes = null;
		
		public int Hitpoints 
		{ 
			get { 
			if (_HitpointsBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_HitpointsBytes);
			}
			} 
			set { 
				_HitpointsBytes = BufferBite.Bite(value); 
			} 
		}
		//{水晶}
		public int UpgradingCostCrystal = 0;
		//{升级时间／秒}
		public int UpgradingTime = 0;
		//{主堡等级}
		public int MainBuildingLv = 0;
		//{经验}
		
		private byte[] _ExpBytes = null;
		
		/// <summary>
		/// Reads 0 while _ExpBytes is null, which is the case only before the first assignment
		/// through this setter, FillByDb or DeSerialize.
		/// </summary>
		public int Exp 
		{ 
			get { 
			if (_ExpBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_ExpBytes);
			}
			} 
			set { 
				_ExpBytes = BufferBite.Bite(value); 
			} 
		}
						
		/// <summary>
		/// data must be a db_worker_shack; otherwise the as-cast gives null and the first field
		/// read throws.
		/// </summary>
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_worker_shack tmp_data = data as AutoGenerate.DbClass.db_worker_shack;
			this.Level = tmp_data.Level;
			this.Hitpoints = tmp_data.Hitpoints;
			this.UpgradingCostCrystal = tmp_data.UpgradingCostCrystal;
			this.UpgradingTime = tmp_data.UpgradingTime;
			this.MainBuildingLv = tmp_data.MainBuildingLv;
			this.Exp = tmp_data.Exp;
			}
	
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Hitpoints);
			RecordHelper.WriteInt(stream, this.UpgradingCostCrystal);
			RecordHelper.WriteInt(stream, this.UpgradingTime);
			RecordHelper.WriteInt(stream, this.MainBuildingLv);
			RecordHelper.WriteInt(stream, this.Exp);
		}		
	
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Hitpoints = RecordHelper.ReadInt(stream);
			this.UpgradingCostCrystal = RecordHelper.ReadInt(stream);
			this.UpgradingTime = RecordHelper.ReadInt(stream);
			this.MainBuildingLv = RecordHelper.ReadInt(stream);
			this.Exp = RecordHelper.ReadInt(stream);
		}
	}
}
