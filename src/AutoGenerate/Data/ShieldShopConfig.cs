/*
 * Carries one shield shop entry copied from a db_shop_shield row. Serialize writes it to a stream
 * as int, float, float, int, and DeSerialize reads the same sequence, so the two must change
 * together.
 */
#pragma warning disable 1591

namespace AutoGenerate.Data
{
	using System;
	using System.IO;
	using AutoGenerate.DbClass;
	using AutoGenerate.Type;
	
	[System.Serializable]
	public partial class ShieldShopConfig : PropertyBase
	{
		public ShieldShopConfig () 
		{
		}
		public int ID;
		public float Length;
		public float CoolDown;
		public int Cost;
		
		/// <summary>
		/// Each value goes out through the RecordHelper writer that matches its field type.
		/// DeSerialize must use the matching readers in this same order.
		/// </summary>
		override public void Serialize( MemoryStream stream )
		{
			RecordHelper.WriteInt( stream, this.ID );
			RecordHelper.WriteFloat( stream, this.Length );
			RecordHelper.WriteFloat( stream, this.CoolDown );
			RecordHelper.WriteInt( stream, this.Cost );
		}

		override public void DeSerialize( MemoryStream stream )
		{
			this.ID = RecordHelper.ReadInt( stream );
			this.Length = RecordHelper.ReadFloat( stream );
			this.CoolDown = RecordHelper.ReadFloat( stream );
			this.Cost = RecordHelper.ReadInt( stream );
		}
		
		/// <summary>
		/// data must be a db_shop_shield, or the cast throws.
		/// </summary>
		public void FillByDb( db_base data) 
		{
			this.ID = ((db_shop_shield)data).ID;
			this.Length = ((db_shop_shield)data).Length;
			this.CoolDown = ((db_shop_shield)data).CoolDown;
			this.Cost = ((db_shop_shield)data).Cost;
		}
	}
}
