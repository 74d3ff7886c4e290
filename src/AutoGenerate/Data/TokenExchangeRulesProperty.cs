/*
 * Holds one token exchange rule, a TokenExchangeType and three float coefficients, filled from a
 * db_TokenExchange row. It is carried through a stream in the order Serialize writes and
 * DeSerialize reads.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class TokenExchangeRulesProperty : PropertyBase
	{
		public TokenExchangeRulesProperty () 
		{
		}
		public TokenExchangeType TokenExchangeType;
		public float CoefInitial;
		public float CoefDelta;
		public float CoefThreshold;
		
		override public void Serialize( MemoryStream stream )
		{
			// The enum is written as its int value.
			RecordHelper.WriteInt( stream, (int)this.TokenExchangeType );
			RecordHelper.WriteFloat( stream, this.CoefInitial );
			RecordHelper.WriteFloat( stream, this.CoefDelta );
			RecordHelper.WriteFloat( stream, this.CoefThreshold );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			// The int is cast back to TokenExchangeType without a check, so a number with no named
			// member still loads as that raw value.
			this.TokenExchangeType = (TokenExchangeType)RecordHelper.ReadInt( stream ); 
			this.CoefInitial = RecordHelper.ReadFloat( stream );
			this.CoefDelta = RecordHelper.ReadFloat( stream );
			this.CoefThreshold = RecordHelper.ReadFloat( stream );
		}
		
		/// <summary>
		/// Throws on the cast if data is not a db_TokenExchange.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.TokenExchangeType = ((db_TokenExchange)data).TokenExchangeType;
			this.CoefInitial = ((db_TokenExchange)data).CoefInitial;
			this.CoefDelta = ((db_TokenExchange)data).CoefDelta;
			this.CoefThreshold = ((db_TokenExchange)data).CoefThreshold;
		}
	}
}
