/*
 * Carries an ID and an ExpandTokenCost, copied from a db_TokenExpandInventory row and written to
 * or read from a stream as two ints, ID first.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class TokenExpandInventoryCapacity : PropertyBase
	{
		public TokenExpandInventoryCapacity () 
		{
		}
		public int ID;
		public int ExpandTokenCost;
		
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.ID );
			RecordHelper.WriteInt( stream, this.ExpandTokenCost );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.ID = RecordHelper.ReadInt( stream );
			this.ExpandTokenCost = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// data must be a db_TokenExpandInventory, or the cast throws.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.ID = ((db_TokenExpandInventory)data).ID;
			this.ExpandTokenCost = ((db_TokenExpandInventory)data).ExpandTokenCost;
		}
	}
}
