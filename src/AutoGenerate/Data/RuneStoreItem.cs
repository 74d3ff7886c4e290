/*
 * Carries one rune store entry of four int fields. FillByDb copies them from a rune_store_item
 * row, and Serialize and DeSerialize write or read them as four ints in declaration order.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class RuneStoreItem : PropertyBase
	{
		public RuneStoreItem () 
		{
		}
		public int RuneStoreType;
		public int RuneLevel;
		public int RuneCount;
		public int GemCost;
		
		/// <summary>
		/// The write order here must match the read order in DeSerialize, since the stream holds
		/// values only.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.RuneStoreType );
			RecordHelper.WriteInt( stream, this.RuneLevel );
			RecordHelper.WriteInt( stream, this.RuneCount );
			RecordHelper.WriteInt( stream, this.GemCost );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.RuneStoreType = RecordHelper.ReadInt( stream );
			this.RuneLevel = RecordHelper.ReadInt( stream );
			this.RuneCount = RecordHelper.ReadInt( stream );
			this.GemCost = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// data must be a rune_store_item; any other type makes the cast throw.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.RuneStoreType = ((rune_store_item)data).RuneStoreType;
			this.RuneLevel = ((rune_store_item)data).RuneLevel;
			this.RuneCount = ((rune_store_item)data).RuneCount;
			this.GemCost = ((rune_store_item)data).GemCost;
		}
	}
}
