/*
 * Holds one level of a skill's settings, filled from a db_skill_command row. It moves through a
 * stream as int, int, int, float, int, int, the order Serialize writes and DeSerialize reads.
 * CastDistance, AddTroopHP, RechargeTime and BattlefieldCoolDown are each kept in a private byte
 * array set by BufferBite.Bite, while Level and Number are plain ints. Every encoded getter
 * returns zero while its array is null.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class SwordmanSkillCommandProperty : PropertyBase
	{
		public SwordmanSkillCommandProperty () 
		{
		}
		public int Level;
		public int Number;
		/// <summary>
		/// Backing bytes for CastDistance; null until the setter runs.
		/// </summary>
		private byte[] _CastDistanceBytes;
		public int CastDistance	
		{
			get
			{
				if( this._CastDistanceBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._CastDistanceBytes );
			}
			set
			{
				this._CastDistanceBytes = BufferBite.Bite( value );
			}
		}
		/// <summary>
		/// AddTroopHP is the only float among the encoded values, so its getter uses
		/// BufferBite.DebiteFloat and returns 0f when unset.
		/// </summary>
		private byte[] _AddTroopHPBytes;
		public float AddTroopHP	
		{
			get
			{
				if( this._AddTroopHPBytes == null ) 
				{
					return 0f;
				}
				return BufferBite.DebiteFloat( this._AddTroopHPBytes );
			}
			set
			{
				this._AddTroopHPBytes = BufferBite.Bite( value );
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
		/// AddTroopHP goes out with WriteFloat in fourth place, and DeSerialize must read it with
		/// ReadFloat at the same spot.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Level );
			RecordHelper.WriteInt( stream, this.Number );
			RecordHelper.WriteInt( stream, this.CastDistance );
			RecordHelper.WriteFloat( stream, this.AddTroopHP );
			RecordHelper.WriteInt( stream, this.RechargeTime );
			RecordHelper.WriteInt( stream, this.BattlefieldCoolDown );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.Level = RecordHelper.ReadInt( stream );
			this.Number = RecordHelper.ReadInt( stream );
			this.CastDistance = RecordHelper.ReadInt( stream );
			this.AddTroopHP = RecordHelper.ReadFloat( stream );
			this.RechargeTime = RecordHelper.ReadInt( stream );
			this.BattlefieldCoolDown = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// Throws if data is not a db_skill_command. Assigning through the setters rebuilds every
		/// backing array.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_skill_command)data).Level;
			this.Number = ((db_skill_command)data).Number;
			this.CastDistance = ((db_skill_command)data).CastDistance;
			this.AddTroopHP = ((db_skill_command)data).AddTroopHP;
			this.RechargeTime = ((db_skill_command)data).RechargeTime;
			this.BattlefieldCoolDown = ((db_skill_command)data).BattlefieldCoolDown;
		}
	}
}
