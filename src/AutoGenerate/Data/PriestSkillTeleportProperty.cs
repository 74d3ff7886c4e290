/*
 * Holds the per-level numbers of the priest teleport skill, copied from a db_skill_teleport record
 * and round-tripped through a MemoryStream with RecordHelper. Level and Number are plain ints.
 * RechargeTime, DeployRange and BattlefieldCoolDown keep a byte array set by BufferBite.Bite and
 * read through BufferBite.DebiteInt. The stream holds five ints in declaration order.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PriestSkillTeleportProperty : PropertyBase
	{
		/// <summary>
		/// 【int】等级（初始开1级）
		/// </summary>
		public int Level;		
		/// <summary>
		/// 【int】可携带传送杖的个数
		/// </summary>
		public int Number;		
		/// <summary>
		/// 【int】传送杖充能时效 （单位 秒）3
		/// </summary>
		private byte[] _RechargeTimeBytes;
		public int RechargeTime
		{
			get
			{
				// An unset property has a null array and reads as 0. A set one is decoded from its
				// bytes on every get.
				if(this._RechargeTimeBytes == null) return 0;
				return BufferBite.DebiteInt(this._RechargeTimeBytes);				
			}
			set
			{
				this._RechargeTimeBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】传送杖部署范围 （直径，单位 米）5
		/// </summary>
		private byte[] _DeployRangeBytes;
		public int DeployRange
		{
			get
			{
				if(this._DeployRangeBytes == null) return 0;
				return BufferBite.DebiteInt(this._DeployRangeBytes);				
			}
			set
			{
				this._DeployRangeBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】传送杖  战场上发动冷却时效（单位 秒）7
		/// </summary>
		private byte[] _BattlefieldCoolDownBytes;
		public int BattlefieldCoolDown
		{
			get
			{
				if(this._BattlefieldCoolDownBytes == null) return 0;
				return BufferBite.DebiteInt(this._BattlefieldCoolDownBytes);				
			}
			set
			{
				this._BattlefieldCoolDownBytes = BufferBite.Bite(value);
			}
		}
		public PriestSkillTeleportProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			// A db_base that is not a db_skill_teleport gives a null dbInfo and a throw on the
			// next line.
			db_skill_teleport dbInfo = data as db_skill_teleport;
			this.Level = dbInfo.Level;
			this.Number = dbInfo.Number;
			this.RechargeTime = dbInfo.RechargeTime;
			this.DeployRange = dbInfo.DeployRange;
			this.BattlefieldCoolDown = dbInfo.BattlefieldCoolDown;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			RecordHelper.WriteInt(stream,this.Number);
			RecordHelper.WriteInt(stream,this.RechargeTime);
			RecordHelper.WriteInt(stream,this.DeployRange);
			// The write order must match the five reads in DeSerialize one for one.
			RecordHelper.WriteInt(stream,this.BattlefieldCoolDown);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Number = RecordHelper.ReadInt(stream);
			this.RechargeTime = RecordHelper.ReadInt(stream);
			this.DeployRange = RecordHelper.ReadInt(stream);
			this.BattlefieldCoolDown = RecordHelper.ReadInt(stream);
		}
	}
}
