/*
 * Keeps the stats of one boar pet level, filled from a db_pet_boar record and round-tripped
 * through a MemoryStream via RecordHelper. Level and AttackPerSecond are plain fields. Speed,
 * Life, DamagePerAttack and LiveTime each hold only a byte array, built by BufferBite.Bite on set
 * and decoded by BufferBite.DebiteInt on every get. Serialize and DeSerialize go through those
 * properties, so the stream receives plain ints from WriteInt and the byte form lives only in
 * memory.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PetBoarProperty : PropertyBase
	{
		/// <summary>
		/// 【int】等级1-5级
		/// </summary>
		public int Level;		
		/// <summary>
		/// 【int】速度
		/// </summary>
		private byte[] _SpeedBytes;
		public int Speed
		{
			get
			{
				// A null array means the property was never set, and it reads as 0. After any set,
				// even a set to 0, the value comes from DebiteInt.
				if(this._SpeedBytes == null) return 0;
				return BufferBite.DebiteInt(this._SpeedBytes);				
			}
			set
			{
				this._SpeedBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】生命值
		/// </summary>
		private byte[] _LifeBytes;
		public int Life
		{
			get
			{
				if(this._LifeBytes == null) return 0;
				return BufferBite.DebiteInt(this._LifeBytes);				
			}
			set
			{
				this._LifeBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【int】每次攻击所造成伤害
		/// </summary>
		private byte[] _DamagePerAttackBytes;
		public int DamagePerAttack
		{
			get
			{
				if(this._DamagePerAttackBytes == null) return 0;
				return BufferBite.DebiteInt(this._DamagePerAttackBytes);				
			}
			set
			{
				this._DamagePerAttackBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【float】每秒攻击多少次，转换为单次攻击时间
		/// </summary>
		public float AttackPerSecond;		
		/// <summary>
		/// 【int】存活时间
		/// </summary>
		private byte[] _LiveTimeBytes;
		public int LiveTime
		{
			get
			{
				if(this._LiveTimeBytes == null) return 0;
				return BufferBite.DebiteInt(this._LiveTimeBytes);				
			}
			set
			{
				this._LiveTimeBytes = BufferBite.Bite(value);
			}
		}
		public PetBoarProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			db_pet_boar dbInfo = data as db_pet_boar;
			this.Level = dbInfo.Level;
			// Each of these assignments runs a setter, so the value is turned into bytes here
			// rather than stored as an int.
			this.Speed = dbInfo.Speed;
			this.Life = dbInfo.Life;
			this.DamagePerAttack = dbInfo.DamagePerAttack;
			this.AttackPerSecond = dbInfo.AttackPerSecond;
			this.LiveTime = dbInfo.LiveTime;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			RecordHelper.WriteInt(stream,this.Speed);
			RecordHelper.WriteInt(stream,this.Life);
			RecordHelper.WriteInt(stream,this.DamagePerAttack);
			RecordHelper.WriteFloat(stream,this.AttackPerSecond);
			RecordHelper.WriteInt(stream,this.LiveTime);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Speed = RecordHelper.ReadInt(stream);
			this.Life = RecordHelper.ReadInt(stream);
			this.DamagePerAttack = RecordHelper.ReadInt(stream);
			this.AttackPerSecond = RecordHelper.ReadFloat(stream);
			this.LiveTime = RecordHelper.ReadInt(stream);
		}
	}
}
