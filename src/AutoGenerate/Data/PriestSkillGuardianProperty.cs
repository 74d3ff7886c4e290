/*
 * Holds the per-level numbers of the priest guardian skill, filled from a db_skill_guardian record
 * and round-tripped through a MemoryStream with RecordHelper. Level and Number are plain ints.
 * LastTime, GuardianRadius, RechargeTime and BattlefieldCoolDown keep an in-memory byte array via
 * BufferBite.Bite and BufferBite.DebiteInt, and DecreaseDamage does the same through DebiteFloat.
 * The stream layout is six ints followed by one float, in the order Serialize writes them.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PriestSkillGuardianProperty : PropertyBase
	{
		/// <summary>
		/// 【int】等级（初始开1级）
		/// </summary>
		public int Level;		
		/// <summary>
		/// 【int】护佑的个数
		/// </summary>
		public int Number;		
		/// <summary>
		/// 【int】护佑强化技能持续时间（时间 单位：秒）
		/// </summary>
		private byte[] _LastTimeBytes;
		public int LastTime
		{
			get
			{
				// A null array, meaning the property was never set, reads as 0. Otherwise the int
				// is rebuilt from the bytes on each access.
				if(this._LastTimeBytes == null) return 0;
				return BufferBite.DebiteInt(this._LastTimeBytes);				
			}
			set
			{
				this._LastTimeBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】护佑强化技能施放得作用范围 （直径，单位 米）2
		/// </summary>
		private byte[] _GuardianRadiusBytes;
		public int GuardianRadius
		{
			get
			{
				if(this._GuardianRadiusBytes == null) return 0;
				return BufferBite.DebiteInt(this._GuardianRadiusBytes);				
			}
			set
			{
				this._GuardianRadiusBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】护佑强化技能充能时效 （单位 秒）4
		/// </summary>
		private byte[] _RechargeTimeBytes;
		public int RechargeTime
		{
			get
			{
				if(this._RechargeTimeBytes == null) return 0;
				return BufferBite.DebiteInt(this._RechargeTimeBytes);				
			}
			set
			{
				this._RechargeTimeBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】护佑  战场上发动冷却时效（单位 秒）6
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
		/// <summary>
		/// 【float】护佑伤害减免（百分比）8/20%
		/// </summary>
		private byte[] _DecreaseDamageBytes;
		public float DecreaseDamage
		{
			get
			{
				if(this._DecreaseDamageBytes == null) return 0;
				// Unset reads as 0f. A set value is decoded from the array on every read and is
				// not cached as a float.
				return BufferBite.DebiteFloat(this._DecreaseDamageBytes);				
			}
			set
			{
				this._DecreaseDamageBytes = BufferBite.Bite(value);
			}
		}
		public PriestSkillGuardianProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			// A record of another db_base type makes the as cast yield null, and the next line
			// throws.
			db_skill_guardian dbInfo = data as db_skill_guardian;
			this.Level = dbInfo.Level;
			this.Number = dbInfo.Number;
			this.LastTime = dbInfo.LastTime;
			this.GuardianRadius = dbInfo.GuardianRadius;
			this.RechargeTime = dbInfo.RechargeTime;
			this.BattlefieldCoolDown = dbInfo.BattlefieldCoolDown;
			this.DecreaseDamage = dbInfo.DecreaseDamage;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			RecordHelper.WriteInt(stream,this.Number);
			RecordHelper.WriteInt(stream,this.LastTime);
			RecordHelper.WriteInt(stream,this.GuardianRadius);
			RecordHelper.WriteInt(stream,this.RechargeTime);
			RecordHelper.WriteInt(stream,this.BattlefieldCoolDown);
			// DecreaseDamage is the only float and is written last. DeSerialize reads it with
			// ReadFloat as its final step to match this position.
			RecordHelper.WriteFloat(stream,this.DecreaseDamage);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Number = RecordHelper.ReadInt(stream);
			this.LastTime = RecordHelper.ReadInt(stream);
			this.GuardianRadius = RecordHelper.ReadInt(stream);
			this.RechargeTime = RecordHelper.ReadInt(stream);
			this.BattlefieldCoolDown = RecordHelper.ReadInt(stream);
			this.DecreaseDamage = RecordHelper.ReadFloat(stream);
		}
	}
}
