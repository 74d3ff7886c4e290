/*
 * Holds one rune record in three forms: fields copied from a rune_property row by FillByDb, and a
 * byte stream written by Serialize and read back by DeSerialize. Serialize and DeSerialize walk
 * the fields in the same fixed order. The stream carries no field names, so any change to one
 * method must be made in the other too. Each string array is stored as a short count followed by
 * that many strings. Level alone is kept in a private byte array instead of a plain field.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class RuneProperty : PropertyBase
	{
		public RuneProperty () 
		{
		}
		public int Id;
		public string RuneName;
		/// <summary>
		/// Backing store for Level, filled only through BufferBite.Bite; it stays null until Level
		/// is first set.
		/// </summary>
		private byte[] _LevelBytes;
		public int Level	
		{
			// A record whose Level was never set reads as 0 here, instead of passing null to
			// BufferBite.DebiteInt.
			get
			{
				if( this._LevelBytes == null ) 
				{
					return 0;
				}
				return BufferBite.DebiteInt( this._LevelBytes );
			}
			set
			{
				this._LevelBytes = BufferBite.Bite( value );
			}
		}
		public RuneUseTargetType UseTarget;
		public string[] UseTargetSubTypes;
		public RuneEffectTargetType EffectTarget;
		public string[] EffectTargetSubTypes;
		public RuneEffectType EffectType;
		public string[] Parameters;
		public string Icon;
		public string Description;
		
		/// <summary>
		/// Writes fields in the order DeSerialize reads them. The three arrays must be non-null,
		/// because their Length is read. Each must hold at most 32767 entries for its count to
		/// survive the cast to short. Example: a UseTargetSubTypes of two entries is written as the
		/// short 2 followed by two strings.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.Id );
			RecordHelper.WriteString( stream, this.RuneName );
			RecordHelper.WriteInt( stream, this.Level );
			// Enums go out as their int value, and the reader casts the int back.
			RecordHelper.WriteInt( stream, (int)this.UseTarget );
			RecordHelper.WriteShort( stream, (short)this.UseTargetSubTypes.Length );
			foreach( var v1 in this.UseTargetSubTypes ) 
			{
				RecordHelper.WriteString( stream, v1 );
			}
			RecordHelper.WriteInt( stream, (int)this.EffectTarget );
			RecordHelper.WriteShort( stream, (short)this.EffectTargetSubTypes.Length );
			foreach( var v2 in this.EffectTargetSubTypes ) 
			{
				RecordHelper.WriteString( stream, v2 );
			}
			RecordHelper.WriteInt( stream, (int)this.EffectType );
			RecordHelper.WriteShort( stream, (short)this.Parameters.Length );
			foreach( var v3 in this.Parameters ) 
			{
				RecordHelper.WriteString( stream, v3 );
			}
			RecordHelper.WriteString( stream, this.Icon );
			RecordHelper.WriteString( stream, this.Description );
		}

		/// <summary>
		/// Reads the layout that Serialize writes, field by field. A stream that is not positioned
		/// at the start of such a record, or that was written with another field order, yields
		/// shifted values.
		/// </summary>
		override public void DeSerialize( MemoryStream stream )
		{
			this.Id = RecordHelper.ReadInt( stream );
			this.RuneName = RecordHelper.ReadString( stream );
			this.Level = RecordHelper.ReadInt( stream );
			this.UseTarget = (RuneUseTargetType)RecordHelper.ReadInt( stream ); 
			// lval__1 is reused for all three array counts. Each count is read just before its
			// strings, and a count of 0 gives an empty array, not null.
			var lval__1 = RecordHelper.ReadShort( stream ); 
			this.UseTargetSubTypes = new string[lval__1];
			for( int i1 = 0; i1 < lval__1; i1 ++ )
			{
				this.UseTargetSubTypes[i1] = RecordHelper.ReadString( stream );
			}
			this.EffectTarget = (RuneEffectTargetType)RecordHelper.ReadInt( stream ); 
			lval__1 = RecordHelper.ReadShort( stream ); 
			this.EffectTargetSubTypes = new string[lval__1];
			for( int i2 = 0; i2 < lval__1; i2 ++ )
			{
				this.EffectTargetSubTypes[i2] = RecordHelper.ReadString( stream );
			}
			this.EffectType = (RuneEffectType)RecordHelper.ReadInt( stream ); 
			lval__1 = RecordHelper.ReadShort( stream ); 
			this.Parameters = new string[lval__1];
			for( int i3 = 0; i3 < lval__1; i3 ++ )
			{
				this.Parameters[i3] = RecordHelper.ReadString( stream );
			}
			this.Icon = RecordHelper.ReadString( stream );
			this.Description = RecordHelper.ReadString( stream );
		}
		
		/// <summary>
		/// Copies each column from data, which must be a rune_property or the cast throws. The
		/// array fields are assigned by reference, so this object and the row share the same
		/// arrays.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.Id = ((rune_property)data).Id;
			this.RuneName = ((rune_property)data).RuneName;
			this.Level = ((rune_property)data).Level;
			this.UseTarget = ((rune_property)data).UseTarget;
			this.UseTargetSubTypes = ((rune_property)data).UseTargetSubTypes;
			this.EffectTarget = ((rune_property)data).EffectTarget;
			this.EffectTargetSubTypes = ((rune_property)data).EffectTargetSubTypes;
			this.EffectType = ((rune_property)data).EffectType;
			this.Parameters = ((rune_property)data).Parameters;
			this.Icon = ((rune_property)data).Icon;
			this.Description = ((rune_property)data).Description;
		}
	}
}
