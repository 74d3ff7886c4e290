/*
 * Holds one research center level, copied from a db_research_center record and round-tripped
 * through a MemoryStream with RecordHelper. Hitpoints and Exp are kept as byte arrays through
 * BufferBite.Bite and BufferBite.DebiteInt. Level, UpgradingCostMana, UpgradingTime and
 * MainBuildingLv are plain ints. The stream itself holds six ints in declaration order.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class ResearchCenterProperty : PropertyBase
	{
		/// <summary>
		/// 【int】等级
		/// </summary>
		public int Level;		
		/// <summary>
		/// 【int】建筑总血量
		/// </summary>
		private byte[] _HitpointsBytes;
		public int Hitpoints
		{
			get
			{
				// A null array means Hitpoints was never set, and it reads as 0. A set value is
				// decoded from the bytes on each read.
				if(this._HitpointsBytes == null) return 0;
				return BufferBite.DebiteInt(this._HitpointsBytes);				
			}
			set
			{
				this._HitpointsBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】升级消耗魔力70
		/// </summary>
		public int UpgradingCostMana;		
		/// <summary>
		/// 【int】升级时间（单位：秒）
		/// </summary>
		public int UpgradingTime;		
		/// <summary>
		/// 【int】主基地等级限制3
		/// </summary>
		public int MainBuildingLv;		
		/// <summary>
		/// 【int】累计经验值
		/// </summary>
		private byte[] _ExpBytes;
		public int Exp
		{
			get
			{
				if(this._ExpBytes == null) return 0;
				return BufferBite.DebiteInt(this._ExpBytes);				
			}
			set
			{
				this._ExpBytes = BufferBite.Bite(value);
			}
		}
		public ResearchCenterProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			// If data is some other db_base type, the as cast leaves dbInfo null and the next line
			// throws.
			db_research_center dbInfo = data as db_research_center;
			this.Level = dbInfo.Level;
			this.Hitpoints = dbInfo.Hitpoints;
			this.UpgradingCostMana = dbInfo.UpgradingCostMana;
			this.UpgradingTime = dbInfo.UpgradingTime;
			this.MainBuildingLv = dbInfo.MainBuildingLv;
			this.Exp = dbInfo.Exp;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			// Hitpoints is read through its getter, so the value written is the decoded int, not
			// the byte array.
			RecordHelper.WriteInt(stream,this.Hitpoints);
			RecordHelper.WriteInt(stream,this.UpgradingCostMana);
			RecordHelper.WriteInt(stream,this.UpgradingTime);
			RecordHelper.WriteInt(stream,this.MainBuildingLv);
			RecordHelper.WriteInt(stream,this.Exp);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Hitpoints = RecordHelper.ReadInt(stream);
			this.UpgradingCostMana = RecordHelper.ReadInt(stream);
			this.UpgradingTime = RecordHelper.ReadInt(stream);
			this.MainBuildingLv = RecordHelper.ReadInt(stream);
			this.Exp = RecordHelper.ReadInt(stream);
		}
	}
}
