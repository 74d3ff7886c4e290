/*
 * Holds one level's stats for a troop aircraft, filled from a db_troop_aircraft row by FillByDb.
 * Serialize and DeSerialize move them through a MemoryStream as a flat record. Level and Dps are
 * plain fields. Life, DamagePerAttack, AttackPerSecond, TrainingCost, ResearchCost,
 * LaboratoryLevelRequired and ResearchTime are each kept as a BufferBite byte array and rebuilt on
 * every get. The record is eight ints and one float, with AttackPerSecond fifth.
 */
using System;
using System.IO;
using AutoGenerate;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
	[Serializable]
	public class TroopAircraftProperty : PropertyBase
	{ 
		public Int32 Level;

		/// <summary>
		/// Null until Life is first set, so the getter returns 0 for an unset value. After that the
		/// number lives only in this array.
		/// </summary>
		private byte[] _LifeBytes;
		public Int32 Life
		{
			get
			{
				if (_LifeBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_LifeBytes);
			}
			set
			{
				// The int is widened to Int64 for Bite, and DebiteInt reads it back as Int32.
				_LifeBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		/// <summary>
		/// Unlike Life and DamagePerAttack, Dps is a plain field, so it is read and written
		/// directly with no byte conversion.
		/// </summary>
		public Int32 Dps;

		private byte[] _DamagePerAttackBytes;
		public Int32 DamagePerAttack
		{
			get
			{
				if (_DamagePerAttackBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_DamagePerAttackBytes);
			}
			set
			{
				_DamagePerAttackBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond
		{
			get
			{
				if (_AttackPerSecondBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteFloat (_AttackPerSecondBytes);
			}
			set
			{
				// AttackPerSecond is the only float here. It is passed to Bite uncast and read
				// back with DebiteFloat.
				_AttackPerSecondBytes = AutoGenerate.BufferBite.Bite(value);
			}
		} 

		private byte[] _TrainingCostBytes;
		public Int32 TrainingCost
		{
			get
			{
				if (_TrainingCostBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_TrainingCostBytes);
			}
			set
			{
				_TrainingCostBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _ResearchCostBytes;
		public Int32 ResearchCost
		{
			get
			{
				if (_ResearchCostBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_ResearchCostBytes);
			}
			set
			{
				_ResearchCostBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _LaboratoryLevelRequiredBytes;
		public Int32 LaboratoryLevelRequired
		{
			get
			{
				if (_LaboratoryLevelRequiredBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_LaboratoryLevelRequiredBytes);
			}
			set
			{
				_LaboratoryLevelRequiredBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 

		private byte[] _ResearchTimeBytes;
		public Int32 ResearchTime
		{
			get
			{
				if (_ResearchTimeBytes == null)
				{
					return 0;
				}
				return AutoGenerate.BufferBite.DebiteInt (_ResearchTimeBytes);
			}
			set
			{
				_ResearchTimeBytes = AutoGenerate.BufferBite.Bite((Int64)value);
			}
		} 


		public TroopAircraftProperty()
		{
		}

		

		
		public void FillByDb(db_base data)
		{
			// data must be a db_troop_aircraft. Any other type or null leaves real_data null, and
			// the Level read throws NullReferenceException.
			var real_data = data as db_troop_aircraft;
			this.Level = real_data.Level;
			Life = real_data.Life;
			
			
			Dps = real_data.Dps;
			
			
			DamagePerAttack = real_data.DamagePerAttack;
			
			
			AttackPerSecond = real_data.AttackPerSecond;
			
			
			TrainingCost = real_data.TrainingCost;
			
			
			ResearchCost = real_data.ResearchCost;
			
			
			LaboratoryLevelRequired = real_data.LaboratoryLevelRequired;
			
			
			ResearchTime = real_data.ResearchTime;
			
		}
		
		/// <summary>
		/// This write order is the record layout, and DeSerialize reads it back in the same order.
		/// AttackPerSecond, the only float, goes fifth, between DamagePerAttack and TrainingCost.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Life);
			RecordHelper.WriteInt(stream, this.Dps);
			RecordHelper.WriteInt(stream, this.DamagePerAttack);
			RecordHelper.WriteFloat(stream,this.AttackPerSecond);
			RecordHelper.WriteInt(stream, this.TrainingCost);
			RecordHelper.WriteInt(stream, this.ResearchCost);
			RecordHelper.WriteInt(stream, this.LaboratoryLevelRequired);
			RecordHelper.WriteInt(stream, this.ResearchTime);
		}
		
		/// <summary>
		/// Mirrors Serialize step for step. Reading the float anywhere but fifth would misread it
		/// and every value after it.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			Life = RecordHelper.ReadInt(stream);
			Dps = RecordHelper.ReadInt(stream);
			DamagePerAttack = RecordHelper.ReadInt(stream);
			AttackPerSecond = RecordHelper.ReadFloat(stream);
			TrainingCost = RecordHelper.ReadInt(stream);
			ResearchCost = RecordHelper.ReadInt(stream);
			LaboratoryLevelRequired = RecordHelper.ReadInt(stream);
			ResearchTime = RecordHelper.ReadInt(stream);
		}
	}
}
