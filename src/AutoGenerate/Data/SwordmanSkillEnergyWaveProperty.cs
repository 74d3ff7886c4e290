/*
 * Holds one level of an energy wave skill, filled from a db_skill_energywave row and written to or
 * read from a stream as eight ints in a fixed shared order. Six values, Damage through
 * BattlefieldCoolDown, are kept in private byte arrays built by BufferBite.Bite and decoded by
 * BufferBite.DebiteInt on each read. Level and Number are plain fields. Each encoded getter
 * returns 0 while its array is null, so a fresh object serializes as all zeros.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class SwordmanSkillEnergyWaveProperty : PropertyBase
	{
		public SwordmanSkillEnergyWaveProperty () 
		{
		}
		public int Level;
		public int Number;
		/// <summary>
		/// Backing bytes for Damage. The other five encoded properties below follow the same
		/// pattern, each with its own array.
		/// </summary>
		private byte[] _DamageBytes;
		public int Damage	
		{
			get
			{
				// Every encoded getter in this class keeps this guard: an unset value reads as 0
				// instead of passing null to DebiteInt.
				if( this._DamageBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._DamageBytes );
			}
			set
			{
				this._DamageBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _AttackDistanceBytes;
		public int AttackDistance	
		{
			get
			{
				if( this._AttackDistanceBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._AttackDistanceBytes );
			}
			set
			{
				this._AttackDistanceBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _WidthBytes;
		public int Width	
		{
			get
			{
				if( this._WidthBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._WidthBytes );
			}
			set
			{
				this._WidthBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _WaveSpeedBytes;
		public int WaveSpeed	
		{
			get
			{
				if( this._WaveSpeedBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._WaveSpeedBytes );
			}
			set
			{
				this._WaveSpeedBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _RechargeTimeBytes;
		public int RechargeTime	
		{
			get
			{
				if( this._RechargeTimeBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._RechargeTimeBytes );
			}
			set
			{
				this._RechargeTimeBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _BattlefieldCoolDownBytes;
		public int BattlefieldCoolDown	
		{
			get
			{
				if( this._BattlefieldCoolDownBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._BattlefieldCoolDownBytes );
			}
			set
			{
				this._BattlefieldCoolDownBytes = BufferBite.Bite( value );
			}
		}
		
		/// <summary>
		/// Writes eight ints, with each encoded property decoded by its getter first, so the stream
		/// carries plain values. Example: a new object with only Level set to 3 writes 3 followed
		/// by seven zeros.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Level );
			RecordHelper.WriteInt( stream, this.Number );
			RecordHelper.WriteInt( stream, this.Damage );
			RecordHelper.WriteInt( stream, this.AttackDistance );
			RecordHelper.WriteInt( stream, this.Width );
			RecordHelper.WriteInt( stream, this.WaveSpeed );
			RecordHelper.WriteInt( stream, this.RechargeTime );
			RecordHelper.WriteInt( stream, this.BattlefieldCoolDown );
		}

		/// <summary>
		/// Reads in the order Serialize writes. Each assignment to an encoded property goes through
		/// its setter and replaces that property's byte array.
		/// </summary>
		override public void DeSerialize( MemoryStream stream )
		{
			this.Level = RecordHelper.ReadInt( stream );
			this.Number = RecordHelper.ReadInt( stream );
			this.Damage = RecordHelper.ReadInt( stream );
			this.AttackDistance = RecordHelper.ReadInt( stream );
			this.Width = RecordHelper.ReadInt( stream );
			this.WaveSpeed = RecordHelper.ReadInt( stream );
			this.RechargeTime = RecordHelper.ReadInt( stream );
			this.BattlefieldCoolDown = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// data must be a db_skill_energywave; otherwise the first cast throws before any field
		/// changes.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_skill_energywave)data).Level;
			this.Number = ((db_skill_energywave)data).Number;
			this.Damage = ((db_skill_energywave)data).Damage;
			this.AttackDistance = ((db_skill_energywave)data).AttackDistance;
			this.Width = ((db_skill_energywave)data).Width;
			this.WaveSpeed = ((db_skill_energywave)data).WaveSpeed;
			this.RechargeTime = ((db_skill_energywave)data).RechargeTime;
			this.BattlefieldCoolDown = ((db_skill_energywave)data).BattlefieldCoolDown;
		}
	}
}
