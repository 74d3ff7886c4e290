/*
 * Holds one level of the water elemental skill. Level, Number and the PetName enum are public
 * fields, while PetLevel, RechargeTime and BattlefieldCoolDown live only in private byte arrays
 * handled by BufferBite and read as 0 until set. FillByDb copies a db_skill_waterElemental record
 * in, and Serialize and DeSerialize carry all six values through a MemoryStream as ints in one
 * shared order.
 */
namespace AutoGenerate.Data
{
	using System.IO;
	using System;
	using AutoGenerate.Type;
	using AutoGenerate.DbClass;
	
	[Serializable]
	
	public class WizzardSkillWaterElementalProperty : PropertyBase
	{
		//{Level}
		public int Level = 0;
		//{Number}
		public int Number = 0;
		//{水元素类型}
		public PetName PetName = 0;
		//{圣侍等级}
		
		private byte[] _PetLevelBytes = null;
		
		public int PetLevel 
		{ 
			get { 
			if (_PetLevelBytes == null)
			{
				return 0;
			}
			else
			{
				return BufferBite.DebiteInt(_PetLevelBytes);
			}
			} 
			set { 
				_PetLevelBytes = BufferBite.Bite(value); 
			} 
		}
		//{充能时间}
		
		private byte[] _RechargeTimeBytes = null;
		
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
						
		/// <summary>
		/// data must be a db_skill_waterElemental, or the as-cast yields null and the first field
		/// read throws.
		/// </summary>
		public void FillByDb(AutoGenerate.DbClass.db_base data)
		{
			AutoGenerate.DbClass.db_skill_waterElemental tmp_data = data as AutoGenerate.DbClass.db_skill_waterElemental;
			this.Level = tmp_data.Level;
			this.Number = tmp_data.Number;
			this.PetName = tmp_data.PetName;
			this.PetLevel = tmp_data.PetLevel;
			this.RechargeTime = tmp_data.RechargeTime;
			this.BattlefieldCoolDown = tmp_data.BattlefieldCoolDown;
			}
	
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream, this.Level);
			RecordHelper.WriteInt(stream, this.Number);
			// The enum is written as its int value, so renumbering PetName members changes what
			// streams written earlier load back as.
			RecordHelper.WriteInt(stream, (int)this.PetName);
			RecordHelper.WriteInt(stream, this.PetLevel);
			RecordHelper.WriteInt(stream, this.RechargeTime);
			RecordHelper.WriteInt(stream, this.BattlefieldCoolDown);
		}		
	
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Number = RecordHelper.ReadInt(stream);
			// Casting the int back to PetName does not check it against the defined members; an
			// unknown number still loads as that raw value.
			this.PetName = (PetName)RecordHelper.ReadInt(stream);
			this.PetLevel = RecordHelper.ReadInt(stream);
			this.RechargeTime = RecordHelper.ReadInt(stream);
			this.BattlefieldCoolDown = RecordHelper.ReadInt(stream);
		}
	}
}
