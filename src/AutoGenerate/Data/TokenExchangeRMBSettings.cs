/*
 * Carries one row of token exchange settings, an int ID and four float points, copied from a
 * db_TokenExchangeRMB row by FillByDb. Serialize writes ID and then the four floats in declaration
 * order, and DeSerialize reads the same five values back in that order.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class TokenExchangeRMBSettings : PropertyBase
	{
		public TokenExchangeRMBSettings () 
		{
		}
		public int ID;
		public float CrystalPoint;
		public float RMBPoint;
		public float CrystalReturnPoint;
		public float VipPointReturnPoint;
		
		/// <summary>
		/// Only ID is an int; the four points use the float writer, so DeSerialize must use the
		/// float reader at the same four places.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.ID );
			RecordHelper.WriteFloat( stream, this.CrystalPoint );
			RecordHelper.WriteFloat( stream, this.RMBPoint );
			RecordHelper.WriteFloat( stream, this.CrystalReturnPoint );
			RecordHelper.WriteFloat( stream, this.VipPointReturnPoint );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.ID = RecordHelper.ReadInt( stream );
			this.CrystalPoint = RecordHelper.ReadFloat( stream );
			this.RMBPoint = RecordHelper.ReadFloat( stream );
			this.CrystalReturnPoint = RecordHelper.ReadFloat( stream );
			this.VipPointReturnPoint = RecordHelper.ReadFloat( stream );
		}
		
		/// <summary>
		/// data must be a db_TokenExchangeRMB, or the cast throws.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.ID = ((db_TokenExchangeRMB)data).ID;
			this.CrystalPoint = ((db_TokenExchangeRMB)data).CrystalPoint;
			this.RMBPoint = ((db_TokenExchangeRMB)data).RMBPoint;
			this.CrystalReturnPoint = ((db_TokenExchangeRMB)data).CrystalReturnPoint;
			this.VipPointReturnPoint = ((db_TokenExchangeRMB)data).VipPointReturnPoint;
		}
	}
}
