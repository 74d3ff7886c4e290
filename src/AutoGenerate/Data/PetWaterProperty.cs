/*
 * Keeps the stats of one water pet level, filled from a db_pet_water record and round-tripped
 * through a MemoryStream via RecordHelper. Level and AttackPerSecond are plain fields. The other
 * six values each hold only a byte array, built by BufferBite.Bite when set. The four int ones are
 * decoded with DebiteInt and FrostRate and FrostTime with DebiteFloat. The stream layout matches
 * the boar pet with two floats appended, but each class reads only its own layout.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PetWaterProperty : PropertyBase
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
				// A null array means the property was never assigned, and it reads as 0. Once
				// assigned, the value is decoded from the bytes on every read.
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
		/// <summary>
		/// 【float】冰冻概率
		/// </summary>
		private byte[] _FrostRateBytes;
		public float FrostRate
		{
			get
			{
				// The float-backed properties decode with DebiteFloat. Their unset case returns
				// the literal 0, which converts to 0f.
				if(this._FrostRateBytes == null) return 0;
				return BufferBite.DebiteFloat(this._FrostRateBytes);				
			}
			set
			{
				this._FrostRateBytes = BufferBite.Bite(value);
			}
		}
		/// <summary>
		/// 【float】冰冻时间
		/// </summary>
		private byte[] _FrostTimeBytes;
		public float FrostTime
		{
			get
			{
				if(this._FrostTimeBytes == null) return 0;
				return BufferBite.DebiteFloat(this._FrostTimeBytes);				
			}
			set
			{
				this._FrostTimeBytes = BufferBite.Bite(value);
			}
		}
		public PetWaterProperty()
		{
		}
		public void FillByDb(db_base data)
		{
			// A db_base that is not a db_pet_water leaves dbInfo null, so the next line throws.
			db_pet_water dbInfo = data as db_pet_water;
			this.Level = dbInfo.Level;
			this.Speed = dbInfo.Speed;
			this.Life = dbInfo.Life;
			this.DamagePerAttack = dbInfo.DamagePerAttack;
			this.AttackPerSecond = dbInfo.AttackPerSecond;
			this.LiveTime = dbInfo.LiveTime;
			this.FrostRate = dbInfo.FrostRate;
			this.FrostTime = dbInfo.FrostTime;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			RecordHelper.WriteInt(stream,this.Speed);
			RecordHelper.WriteInt(stream,this.Life);
			RecordHelper.WriteInt(stream,this.DamagePerAttack);
			RecordHelper.WriteFloat(stream,this.AttackPerSecond);
			RecordHelper.WriteInt(stream,this.LiveTime);
			// The two frost floats follow LiveTime in both Serialize and DeSerialize. Any field
			// inserted here needs the same read at the matching position in DeSerialize, or every
			// later value shifts.
			RecordHelper.WriteFloat(stream,this.FrostRate);
			RecordHelper.WriteFloat(stream,this.FrostTime);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Speed = RecordHelper.ReadInt(stream);
			this.Life = RecordHelper.ReadInt(stream);
			this.DamagePerAttack = RecordHelper.ReadInt(stream);
			this.AttackPerSecond = RecordHelper.ReadFloat(stream);
			this.LiveTime = RecordHelper.ReadInt(stream);
			this.FrostRate = RecordHelper.ReadFloat(stream);
			this.FrostTime = RecordHelper.ReadFloat(stream);
		}
	}
}
