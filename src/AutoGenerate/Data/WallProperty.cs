/*
 * Describes one wall level. Level, upgrade gold, upgrade time and required main building level are
 * plain fields, while Hitpoints and Exp keep their value only as a private byte array made by
 * BufferBite.Bite and read back through BufferBite.DebiteInt. FillByDb loads a db_wall record, and
 * the two stream methods write and read all six values as ints in one shared order.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class WallProperty : PropertyBase
	{
		//{level}
		public int Level = 0;
		//{生命}
		
		private byte[] _HitpointsBytes = null;
		
		/// <summary>
		/// Until first assigned, the backing array is null and the getter returns 0; FillByDb and
		/// DeSerialize both assign it, so after either one it returns the loaded value.
		/// </summary>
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
		//{金币}
		public int UpgradingCostGold = 0;
		//{升级时间／秒}
		public int UpgradingTime = 0;
		//{主堡等级}
		public int MainBuildingLv = 0;
		//{经验}
		
		private byte[] _ExpBytes = null;
		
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
						
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_wall tmp_data = data as AutoGenerate.DbClass.db_wall;
			this.Level = tmp_data.Level;
			this.Hitpoints = tmp_data.Hitpoints;
			this.UpgradingCostGold = tmp_data.UpgradingCostGold;
			this.UpgradingTime = tmp_data.UpgradingTime;
			this.MainBuildingLv = tmp_data.MainBuildingLv;
			this.Exp = tmp_data.Exp;
			}
	
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Hitpoints);
			RecordHelper.WriteInt(stream, this.UpgradingCostGold);
			RecordHelper.WriteInt(stream, this.UpgradingTime);
			RecordHelper.WriteInt(stream, this.MainBuildingLv);
			RecordHelper.WriteInt(stream, this.Exp);
		}		
	
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Hitpoints = RecordHelper.ReadInt(stream);
			this.UpgradingCostGold = RecordHelper.ReadInt(stream);
			this.UpgradingTime = RecordHelper.ReadInt(stream);
			this.MainBuildingLv = RecordHelper.ReadInt(stream);
			this.Exp = RecordHelper.ReadInt(stream);
		}
	}
}
