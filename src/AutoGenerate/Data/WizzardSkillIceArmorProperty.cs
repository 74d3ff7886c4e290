/*
 * Holds one level of the ice armor skill. Level and Number are public ints; the other eight values
 * are properties that store their data only in private byte arrays through BufferBite, and read
 * back 0 or 0f while an array is still null. FillByDb copies a db_skill_iceArmor record into them.
 * Serialize and DeSerialize move all ten values through a MemoryStream as two ints, five floats
 * and three ints, in that order.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class WizzardSkillIceArmorProperty : PropertyBase
	{
		//{Level}
		public int Level = 0;
		//{Number}
		public int Number = 0;
		//{抵抗冰冻}
		
		private byte[] _ResistFrozenBytes = null;
		
		/// <summary>
		/// ResistFrozen and the next four properties decode with DebiteFloat. Changing any of them
		/// to int would also need DebiteInt in its getter and the int calls in Serialize and
		/// DeSerialize.
		/// </summary>
		public float ResistFrozen 
		{ 
			get { 
			if (_ResistFrozenBytes == null)
			{
				return 0f;
			}
			else
			{
				return BufferBite.DebiteFloat(_ResistFrozenBytes);
			}
			} 
			set { 
				_ResistFrozenBytes = BufferBite.Bite(value); 
			} 
		}
		//{爆炸伤害值}
		
		private byte[] _BlastDamageBytes = null;
		
		public float BlastDamage 
		{ 
			get { 
			if (_BlastDamageBytes == null)
			{
				return 0f;
			}
			else
			{
				return BufferBite.DebiteFloat(_BlastDamageBytes);
			}
			} 
			set { 
				_BlastDamageBytes = BufferBite.Bite(value); 
			} 
		}
		//{吸收伤害值}
		
		private byte[] _AbsorbDamageBytes = null;
		
		public float AbsorbDamage 
		{ 
			get { 
			if (_AbsorbDamageBytes == null)
			{
				return 0f;
			}
			else
			{
				return BufferBite.DebiteFloat(_AbsorbDamageBytes);
			}
			} 
			set { 
				_AbsorbDamageBytes = BufferBite.Bite(value); 
			} 
		}
		//{爆炸系数}
		
		private byte[] _ExplodeCoefBytes = null;
		
		public float ExplodeCoef 
		{ 
			get { 
			if (_ExplodeCoefBytes == null)
			{
				return 0f;
			}
			else
			{
				return BufferBite.DebiteFloat(_ExplodeCoefBytes);
			}
			} 
			set { 
				_ExplodeCoefBytes = BufferBite.Bite(value); 
			} 
		}
		//{爆炸范围}
		
		private byte[] _ExplodeRangeBytes = null;
		
		public float ExplodeRange 
		{ 
			get { 
			if (_ExplodeRangeBytes == null)
			{
				return 0f;
			}
			else
			{
				return BufferBite.DebiteFloat(_ExplodeRangeBytes);
			}
			} 
			set { 
				_ExplodeRangeBytes = BufferBite.Bite(value); 
			} 
		}
		//{充能时间}
		
		private byte[] _RechargeTimeBytes = null;
		
		/// <summary>
		/// From here the properties are ints again and decode with DebiteInt; Serialize and
		/// DeSerialize switch from float calls to int calls at the same point.
		/// </summary>
		public int RechargeTime 
		{ 
			get { 
			if (_RechargeTimeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_RechargeTimeBytes);
			}
			} 
			set { 
				_RechargeTimeBytes = BufferBite.Bite(value); 
			} 
		}
		//{战场Cooldown}
		
		private byte[] _BattlefieldCoolDownBytes = null;
		
		public int BattlefieldCoolDown 
		{ 
			get { 
			if (_BattlefieldCoolDownBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_BattlefieldCoolDownBytes);
			}
			} 
			set { 
				_BattlefieldCoolDownBytes = BufferBite.Bite(value); 
			} 
		}
		//{持续时间}
		
		private byte[] _LastTimeBytes = null;
		
		public int LastTime 
		{ 
			get { 
			if (_LastTimeBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_LastTimeBytes);
			}
			} 
			set { 
				_LastTimeBytes = BufferBite.Bite(value); 
			} 
		}
						
		/// <summary>
		/// data must be a db_skill_iceArmor; any other type makes the as-cast null and the first
		/// field read throw. Each property assignment replaces that property's backing array with
		/// the one Bite returns.
		/// </summary>
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_skill_iceArmor tmp_data = data as AutoGenerate.DbClass.db_skill_iceArmor;
			this.Level = tmp_data.Level;
			this.Number = tmp_data.Number;
			this.ResistFrozen = tmp_data.ResistFrozen;
			this.BlastDamage = tmp_data.BlastDamage;
			this.AbsorbDamage = tmp_data.AbsorbDamage;
			this.ExplodeCoef = tmp_data.ExplodeCoef;
			this.ExplodeRange = tmp_data.ExplodeRange;
			this.RechargeTime = tmp_data.RechargeTime;
			this.BattlefieldCoolDown = tmp_data.BattlefieldCoolDown;
			this.LastTime = tmp_data.LastTime;
			}
	
		/// <summary>
		/// Layout: Level and Number, then ResistFrozen through ExplodeRange as five floats, then
		/// RechargeTime, BattlefieldCoolDown and LastTime as ints. DeSerialize depends on exactly
		/// this sequence.
		/// </summary>
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Number);
			RecordHelper.WriteFloat(stream, this.ResistFrozen);
			RecordHelper.WriteFloat(stream, this.BlastDamage);
			RecordHelper.WriteFloat(stream, this.AbsorbDamage);
			RecordHelper.WriteFloat(stream, this.ExplodeCoef);
			RecordHelper.WriteFloat(stream, this.ExplodeRange);
			RecordHelper.WriteInt(stream, this.RechargeTime);
			RecordHelper.WriteInt(stream, this.BattlefieldCoolDown);
			RecordHelper.WriteInt(stream, this.LastTime);
		}		
	
		/// <summary>
		/// Each read uses the same value type as the matching write in Serialize; mixing an int
		/// call with a float slot would misread the stored data.
		/// </summary>
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Number = RecordHelper.ReadInt(stream);
			this.ResistFrozen = RecordHelper.ReadFloat(stream);
			this.BlastDamage = RecordHelper.ReadFloat(stream);
			this.AbsorbDamage = RecordHelper.ReadFloat(stream);
			this.ExplodeCoef = RecordHelper.ReadFloat(stream);
			this.ExplodeRange = RecordHelper.ReadFloat(stream);
			this.RechargeTime = RecordHelper.ReadInt(stream);
			this.BattlefieldCoolDown = RecordHelper.ReadInt(stream);
			this.LastTime = RecordHelper.ReadInt(stream);
		}
	}
}
