/*
 * Holds the settings of one shrine level, filled from a db_shrine row and moved through a stream
 * as eight ints in an order shared by Serialize and DeSerialize. Hitpoints and Exp are kept as
 * byte arrays produced by BufferBite.Bite and turned back into ints by BufferBite.DebiteInt on
 * each read. The other fields are plain ints. FillByDb and DeSerialize both assign through the
 * property setters, so those two values are rebuilt as bytes on every load.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class ShrineProperty : PropertyBase
	{
		public ShrineProperty () 
		{
		}
		public int Level;
		/// <summary>
		/// Null until Hitpoints is first set; until then the getter reports 0.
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
		public int UpgradingCostMana;
		public int UpgradingTime;
		public int HeroCapacity;
		public int MainBuildingLv;
		public int HealPerSecond;
		/// <summary>
		/// Backing bytes for Exp, handled the same way as those of Hitpoints.
		/// </summary>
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
		/// Hitpoints and Exp are decoded by their getters here, so the stream holds plain ints, not
		/// the stored bytes.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Level );
			RecordHelper.WriteInt( stream, this.Hitpoints );
			RecordHelper.WriteInt( stream, this.UpgradingCostMana );
			RecordHelper.WriteInt( stream, this.UpgradingTime );
			RecordHelper.WriteInt( stream, this.HeroCapacity );
			RecordHelper.WriteInt( stream, this.MainBuildingLv );
			RecordHelper.WriteInt( stream, this.HealPerSecond );
			RecordHelper.WriteInt( stream, this.Exp );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.Level = RecordHelper.ReadInt( stream );
			this.Hitpoints = RecordHelper.ReadInt( stream );
			this.UpgradingCostMana = RecordHelper.ReadInt( stream );
			this.UpgradingTime = RecordHelper.ReadInt( stream );
			this.HeroCapacity = RecordHelper.ReadInt( stream );
			this.MainBuildingLv = RecordHelper.ReadInt( stream );
			this.HealPerSecond = RecordHelper.ReadInt( stream );
			this.Exp = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// Throws if data is not a db_shrine. Each value is copied as is, with no range check.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_shrine)data).Level;
			this.Hitpoints = ((db_shrine)data).Hitpoints;
			this.UpgradingCostMana = ((db_shrine)data).UpgradingCostMana;
			this.UpgradingTime = ((db_shrine)data).UpgradingTime;
			this.HeroCapacity = ((db_shrine)data).HeroCapacity;
			this.MainBuildingLv = ((db_shrine)data).MainBuildingLv;
			this.HealPerSecond = ((db_shrine)data).HealPerSecond;
			this.Exp = ((db_shrine)data).Exp;
		}
	}
}
