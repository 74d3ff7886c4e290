/*
 * Holds per-level data for two hunter skills, in the same shape as the hero stat classes. Some
 * values are plain fields, and the rest are byte-array-backed properties decoded through
 * BufferBite on each read, returning 0 when never set. FillByDb copies a db_skill_summonPet or
 * db_skill_wild row, sending the encoded values through their setters. Serialize and DeSerialize
 * move every value through RecordHelper in one fixed order that the two methods of each class must
 * share.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	/// <summary>
	/// Summon-pet skill data, streamed as six ints: Level, Number, PetName, PetLevel, RechargeTime
	/// and BattlefieldCoolDown.
	/// </summary>
	[System.Serializable]
	public class HunterSkillSummonPetProperty : PropertyBase
	{
		public int Level;
		
		public int Number;
		
		/// <summary>
		/// PetName is written as an int and cast back on read, with no check that the number names
		/// a defined member.
		/// </summary>
		public AutoGenerate.Type.PetName PetName;

		// 宠物等级
		private byte[] _PetLevelBytes;
		/// <summary>
		/// PetLevel, RechargeTime and BattlefieldCoolDown are each kept only as an encoded byte
		/// array. A value that was never set reads as 0.
		/// </summary>
		public int PetLevel
		{
			get
			{
			if (_PetLevelBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_PetLevelBytes);
			}
			}
			set
			{
				_PetLevelBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 使用冷却时间
		private byte[] _RechargeTimeBytes;
		public int RechargeTime
		{
			get
			{
			if (_RechargeTimeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_RechargeTimeBytes);
			}
			}
			set
			{
				_RechargeTimeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 战场冷却时间
		private byte[] _BattlefieldCoolDownBytes;
		public int BattlefieldCoolDown
		{
			get
			{
			if (_BattlefieldCoolDownBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_BattlefieldCoolDownBytes);
			}
			}
			set
			{
				_BattlefieldCoolDownBytes = BufferBite.Bite((Int64)value);
			}
		}
		
		/// <summary>
		/// Expects a db_skill_summonPet. Null or any other db_base type makes the cast yield null,
		/// and the next line throws before anything is assigned.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_skill_summonPet sourceData = data as db_skill_summonPet;
			Level = sourceData.Level;
			Number = sourceData.Number;
			PetName = sourceData.PetName;
			PetLevel = sourceData.PetLevel;
			RechargeTime = sourceData.RechargeTime;
			BattlefieldCoolDown = sourceData.BattlefieldCoolDown;
		}

		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Number);
			RecordHelper.WriteInt(stream, (int)PetName);
			RecordHelper.WriteInt(stream, PetLevel);
			RecordHelper.WriteInt(stream, RechargeTime);
			RecordHelper.WriteInt(stream, BattlefieldCoolDown);
		}
		
		/// <summary>
		/// Reads in Serialize's order. The enum sits third, so a stream that is out of step turns
		/// an unrelated int into a PetName.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			Number = RecordHelper.ReadInt(stream);
			PetName = (AutoGenerate.Type.PetName)RecordHelper.ReadInt(stream);
			PetLevel = RecordHelper.ReadInt(stream);
			RechargeTime = RecordHelper.ReadInt(stream);
			BattlefieldCoolDown = RecordHelper.ReadInt(stream);
		}
	}
	
	/// <summary>
	/// Wild skill data, streamed as two ints, a float, an int, a float and three ints, following
	/// the order of the Serialize calls.
	/// </summary>
	[System.Serializable]
	public class HunterSkillWildProperty : PropertyBase
	{
		public int Level;
		
		public int Number;
		
		/// <summary>
		/// AddHP is a plain float field, so unlike AddAttackSpeed it is stored and written as it
		/// is, without byte-array encoding.
		/// </summary>
		public float AddHP;

		// 增加每次攻击伤害
		private byte[] _AddDamagePerAttackBytes;
		public int AddDamagePerAttack
		{
			get
			{
			if (_AddDamagePerAttackBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_AddDamagePerAttackBytes);
			}
			}
			set
			{
				_AddDamagePerAttackBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 增加攻击速度
		private byte[] _AddAttackSpeedBytes;
		/// <summary>
		/// Float-valued, so it is passed to BufferBite.Bite as a float and read back with
		/// DebiteFloat. When unset it reads as 0.0F.
		/// </summary>
		public float AddAttackSpeed
		{
			get
			{
			if (_AddAttackSpeedBytes == null)
			{
				return 0.0F;
			}
			else
			{
				return BufferBite.DebiteFloat(_AddAttackSpeedBytes);
			}
			}
			set
			{
				_AddAttackSpeedBytes = BufferBite.Bite(value);
			}
		}
		// 使用冷却时间
		private byte[] _RechargeTimeBytes;
		public int RechargeTime
		{
			get
			{
			if (_RechargeTimeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_RechargeTimeBytes);
			}
			}
			set
			{
				_RechargeTimeBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 战场冷却时间
		private byte[] _BattlefieldCoolDownBytes;
		public int BattlefieldCoolDown
		{
			get
			{
			if (_BattlefieldCoolDownBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_BattlefieldCoolDownBytes);
			}
			}
			set
			{
				_BattlefieldCoolDownBytes = BufferBite.Bite((Int64)value);
			}
		}
		// 持续时间
		private byte[] _LastTimeBytes;
		public int LastTime
		{
			get
			{
			if (_LastTimeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LastTimeBytes);
			}
			}
			set
			{
				_LastTimeBytes = BufferBite.Bite((Int64)value);
			}
		}
		
		/// <summary>
		/// Copies a db_skill_wild row. A null or mismatched record throws at the first field copy,
		/// so no partial assignment happens.
		/// </summary>
		public void FillByDb(db_base data)
		{
			db_skill_wild sourceData = data as db_skill_wild;
			Level = sourceData.Level;
			Number = sourceData.Number;
			AddHP = sourceData.AddHP;
			AddDamagePerAttack = sourceData.AddDamagePerAttack;
			AddAttackSpeed = sourceData.AddAttackSpeed;
			RechargeTime = sourceData.RechargeTime;
			BattlefieldCoolDown = sourceData.BattlefieldCoolDown;
			LastTime = sourceData.LastTime;
		}

		public override void Serialize( System.IO.MemoryStream stream )
		{
			RecordHelper.WriteInt(stream, Level);
			RecordHelper.WriteInt(stream, Number);
			RecordHelper.WriteFloat(stream, AddHP);
			RecordHelper.WriteInt(stream, AddDamagePerAttack);
			RecordHelper.WriteFloat(stream, AddAttackSpeed);
			RecordHelper.WriteInt(stream, RechargeTime);
			RecordHelper.WriteInt(stream, BattlefieldCoolDown);
			RecordHelper.WriteInt(stream, LastTime);
		}
		
		/// <summary>
		/// AddHP and AddAttackSpeed are read with ReadFloat at the third and fifth positions,
		/// matching the WriteFloat calls in Serialize.
		/// </summary>
		public override void DeSerialize( System.IO.MemoryStream stream )
		{
			Level = RecordHelper.ReadInt(stream);
			Number = RecordHelper.ReadInt(stream);
			AddHP = RecordHelper.ReadFloat(stream);
			AddDamagePerAttack = RecordHelper.ReadInt(stream);
			AddAttackSpeed = RecordHelper.ReadFloat(stream);
			RechargeTime = RecordHelper.ReadInt(stream);
			BattlefieldCoolDown = RecordHelper.ReadInt(stream);
			LastTime = RecordHelper.ReadInt(stream);
		}
	}
}
