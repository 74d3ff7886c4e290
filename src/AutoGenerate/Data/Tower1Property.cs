/*
 * Holds the settings of one tower level, filled from a db_tower1 row and passed through a stream
 * as thirteen values in the order Serialize writes and DeSerialize reads. Hitpoints, Range,
 * Radius, AoeLimit, Exp and AttackPerSecond are kept in private byte arrays built by
 * BufferBite.Bite. Radius and AttackPerSecond are decoded as floats and the rest as ints, and each
 * reads as zero while its array is null. The other fields, including the TargetType and DamageType
 * enums, are plain and go through the stream as ints.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class Tower1Property : PropertyBase
	{
		public Tower1Property () 
		{
		}
		public int Level;
		/// <summary>
		/// Backing bytes for Hitpoints; null until set, in which case the getter gives 0.
		/// </summary>
		private byte[] _HitpointsBytes;
		public int Hitpoints	
		{
			get
			{
				if( this._HitpointsBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._HitpointsBytes );
			}
			set
			{
				this._HitpointsBytes = BufferBite.Bite( value );
			}
		}
		public int UpgradingCostGold;
		public int UpgradingTime;
		public int MainBuildingLv;
		public TargetType TargetType;
		public DamageType DamageType;
		public int Dps;
		private byte[] _RangeBytes;
		public int Range	
		{
			get
			{
				if( this._RangeBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._RangeBytes );
			}
			set
			{
				this._RangeBytes = BufferBite.Bite( value );
			}
		}
		/// <summary>
		/// Radius is decoded with DebiteFloat, not DebiteInt, and returns 0f when unset. Serialize
		/// and DeSerialize use the float writer and reader for it.
		/// </summary>
		private byte[] _RadiusBytes;
		public float Radius	
		{
			get
			{
				if( this._RadiusBytes == null ) 
				{
					return 0f;
				}
				return BufferBite.DebiteFloat( this._RadiusBytes );
			}
			set
			{
				this._RadiusBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _AoeLimitBytes;
		public int AoeLimit	
		{
			get
			{
				if( this._AoeLimitBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._AoeLimitBytes );
			}
			set
			{
				this._AoeLimitBytes = BufferBite.Bite( value );
			}
		}
		private byte[] _ExpBytes;
		public int Exp	
		{
			get
			{
				if( this._ExpBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._ExpBytes );
			}
			set
			{
				this._ExpBytes = BufferBite.Bite( value );
			}
		}
		/// <summary>
		/// Like Radius, AttackPerSecond is a float, and it sits last in the stream.
		/// </summary>
		private byte[] _AttackPerSecondBytes;
		public float AttackPerSecond	
		{
			get
			{
				if( this._AttackPerSecondBytes == null ) 
				{
					return 0f;
				}
				return BufferBite.DebiteFloat( this._AttackPerSecondBytes );
			}
			set
			{
				this._AttackPerSecondBytes = BufferBite.Bite( value );
			}
		}
		
		/// <summary>
		/// Write order is eight ints (Level through Dps, with the two enums as their int values),
		/// then Range, the float Radius, AoeLimit, Exp and the float AttackPerSecond. Moving a
		/// float and an int past each other in only one method misaligns every later read.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Level );
			RecordHelper.WriteInt( stream, this.Hitpoints );
			RecordHelper.WriteInt( stream, this.UpgradingCostGold );
			RecordHelper.WriteInt( stream, this.UpgradingTime );
			RecordHelper.WriteInt( stream, this.MainBuildingLv );
			RecordHelper.WriteInt( stream, (int)this.TargetType );
			RecordHelper.WriteInt( stream, (int)this.DamageType );
			RecordHelper.WriteInt( stream, this.Dps );
			RecordHelper.WriteInt( stream, this.Range );
			RecordHelper.WriteFloat( stream, this.Radius );
			RecordHelper.WriteInt( stream, this.AoeLimit );
			RecordHelper.WriteInt( stream, this.Exp );
			RecordHelper.WriteFloat( stream, this.AttackPerSecond );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.Level = RecordHelper.ReadInt( stream );
			this.Hitpoints = RecordHelper.ReadInt( stream );
			this.UpgradingCostGold = RecordHelper.ReadInt( stream );
			this.UpgradingTime = RecordHelper.ReadInt( stream );
			this.MainBuildingLv = RecordHelper.ReadInt( stream );
			// The enum casts accept any int without a check, so unnamed values load as raw
			// numbers.
			this.TargetType = (TargetType)RecordHelper.ReadInt( stream ); 
			this.DamageType = (DamageType)RecordHelper.ReadInt( stream ); 
			this.Dps = RecordHelper.ReadInt( stream );
			this.Range = RecordHelper.ReadInt( stream );
			this.Radius = RecordHelper.ReadFloat( stream );
			this.AoeLimit = RecordHelper.ReadInt( stream );
			this.Exp = RecordHelper.ReadInt( stream );
			this.AttackPerSecond = RecordHelper.ReadFloat( stream );
		}
		
		/// <summary>
		/// data must be a db_tower1, or the cast throws. The encoded properties are set through
		/// their setters, which rebuild their byte arrays.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_tower1)data).Level;
			this.Hitpoints = ((db_tower1)data).Hitpoints;
			this.UpgradingCostGold = ((db_tower1)data).UpgradingCostGold;
			this.UpgradingTime = ((db_tower1)data).UpgradingTime;
			this.MainBuildingLv = ((db_tower1)data).MainBuildingLv;
			this.TargetType = ((db_tower1)data).TargetType;
			this.DamageType = ((db_tower1)data).DamageType;
			this.Dps = ((db_tower1)data).Dps;
			this.Range = ((db_tower1)data).Range;
			this.Radius = ((db_tower1)data).Radius;
			this.AoeLimit = ((db_tower1)data).AoeLimit;
			this.Exp = ((db_tower1)data).Exp;
			this.AttackPerSecond = ((db_tower1)data).AttackPerSecond;
		}
	}
}
