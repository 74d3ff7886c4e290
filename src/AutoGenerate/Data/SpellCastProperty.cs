/*
 * Holds the settings of one spell cast level, filled from a db_spell_cast row and passed through a
 * stream as seven ints in the order shared by Serialize and DeSerialize. Hitpoints and Exp live in
 * byte arrays built by BufferBite.Bite and read back by BufferBite.DebiteInt. The rest are plain
 * fields.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class SpellCastProperty : PropertyBase
	{
		public SpellCastProperty () 
		{
		}
		public int Level;
		/// <summary>
		/// Null until Hitpoints is first set; until then the getter gives 0.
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
		public int SpellCapacity;
		public int MainBuildingLv;
		/// <summary>
		/// Backing bytes for Exp, which follow the same rule as Hitpoints: null reads as 0.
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
		/// The encoded properties are read through their getters, so the stream receives decoded
		/// ints. Example: if Hitpoints was never set, 0 is written in its place.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Level );
			RecordHelper.WriteInt( stream, this.Hitpoints );
			RecordHelper.WriteInt( stream, this.UpgradingCostGold );
			RecordHelper.WriteInt( stream, this.UpgradingTime );
			RecordHelper.WriteInt( stream, this.SpellCapacity );
			RecordHelper.WriteInt( stream, this.MainBuildingLv );
			RecordHelper.WriteInt( stream, this.Exp );
		}

		/// <summary>
		/// Setting Hitpoints and Exp here goes through their setters, which rebuild the backing
		/// byte arrays.
		/// </summary>
		override public void DeSerialize( MemoryStream stream )
		{
			this.Level = RecordHelper.ReadInt( stream );
			this.Hitpoints = RecordHelper.ReadInt( stream );
			this.UpgradingCostGold = RecordHelper.ReadInt( stream );
			this.UpgradingTime = RecordHelper.ReadInt( stream );
			this.SpellCapacity = RecordHelper.ReadInt( stream );
			this.MainBuildingLv = RecordHelper.ReadInt( stream );
			this.Exp = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// Throws on the cast unless data is a db_spell_cast.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Level = ((db_spell_cast)data).Level;
			this.Hitpoints = ((db_spell_cast)data).Hitpoints;
			this.UpgradingCostGold = ((db_spell_cast)data).UpgradingCostGold;
			this.UpgradingTime = ((db_spell_cast)data).UpgradingTime;
			this.SpellCapacity = ((db_spell_cast)data).SpellCapacity;
			this.MainBuildingLv = ((db_spell_cast)data).MainBuildingLv;
			this.Exp = ((db_spell_cast)data).Exp;
		}
	}
}
