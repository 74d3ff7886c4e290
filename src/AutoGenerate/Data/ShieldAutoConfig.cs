/*
 * Carries two float settings filled from a db_auto_shield row. Serialize writes them as
 * DamagePercent then Length, the order in which DeSerialize reads them back.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class ShieldAutoConfig : PropertyBase
	{
		public ShieldAutoConfig () 
		{
		}
		public float DamagePercent;
		public float Length;
		
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteFloat( stream, this.DamagePercent );
			RecordHelper.WriteFloat( stream, this.Length );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.DamagePercent = RecordHelper.ReadFloat( stream );
			this.Length = RecordHelper.ReadFloat( stream );
		}
		
		/// <summary>
		/// Throws on the cast if data is not a db_auto_shield.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.DamagePercent = ((db_auto_shield)data).DamagePercent;
			this.Length = ((db_auto_shield)data).Length;
		}
	}
}
