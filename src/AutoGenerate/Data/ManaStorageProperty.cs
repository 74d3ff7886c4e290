/*
 * Holds one level's hit points, upgrade cost and time, mana capacity, required main building level
 * and experience for mana storage. The values are copied from a db_mana_storage row and moved
 * through a MemoryStream as seven ints. Hitpoints and Exp live only as BufferBite.Bite byte arrays
 * that are decoded on every get. Serialize and DeSerialize share one field order that must stay in
 * step.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class ManaStorageProperty : PropertyBase
	{
										public int Level;
										/// <summary>
										/// Stays null until the first set. The getter then returns
										/// 0 instead of decoding.
										/// </summary>
										private byte[] _HitpointsBytes;
					public int Hitpoints
			{
					get
					{
						if (_HitpointsBytes == null)
						{
							return 0;
						}
						return BufferBite.DebiteInt(_HitpointsBytes);
					}
					set { 
						_HitpointsBytes = BufferBite.Bite(value);
						}
			}								
										public int UpgradingCostGold;
										public int UpgradingTime;
										public int ManaCapacity;
										public int MainBuildingLv;
										/// <summary>
										/// Like Hitpoints, an unset Exp reads as 0.
										/// </summary>
										private byte[] _ExpBytes;
					public int Exp
			{
					get
					{
						if (_ExpBytes == null)
						{
							return 0;
						}
						return BufferBite.DebiteInt(_ExpBytes);
					}
					set { 
						_ExpBytes = BufferBite.Bite(value);
						}
			}								
        public ManaStorageProperty()
		{
									}

        public void FillByDb(db_base data)
		{
			// The argument must be a db_mana_storage, or db_data is null and the first field read
			// throws. The Hitpoints and Exp assignments store encoded bytes via their setters.
			var db_data = data as db_mana_storage;
							
									this.Level = db_data.Level;
										Hitpoints = db_data.Hitpoints;
										UpgradingCostGold = db_data.UpgradingCostGold;
										UpgradingTime = db_data.UpgradingTime;
										ManaCapacity = db_data.ManaCapacity;
										MainBuildingLv = db_data.MainBuildingLv;
										Exp = db_data.Exp;
													}

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, this.Level);
            RecordHelper.WriteInt(stream, Hitpoints);
            RecordHelper.WriteInt(stream, UpgradingCostGold);
            RecordHelper.WriteInt(stream, UpgradingTime);
            RecordHelper.WriteInt(stream, ManaCapacity);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            RecordHelper.WriteInt(stream, Exp);
				}

        public override void DeSerialize(MemoryStream stream)
        {
            // Same order as Serialize, with no ResourcePerHour slot between UpgradingTime and
            // ManaCapacity.
            this.Level = RecordHelper.ReadInt(stream);
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostGold = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            ManaCapacity = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
				}
    }
}
