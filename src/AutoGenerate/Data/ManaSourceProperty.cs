/*
 * Holds one level's hit points, upgrade cost and time, hourly resource yield, mana capacity,
 * required main building level and experience. The values are filled from a db_mana_source row and
 * moved to and from a MemoryStream as eight ints in a fixed order. Hitpoints and Exp are kept only
 * as byte arrays produced by BufferBite.Bite and are decoded by BufferBite.DebiteInt on each read,
 * while the other values are plain fields.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class ManaSourceProperty : PropertyBase
	{
										public int Level;
										/// <summary>
										/// Null until Hitpoints is first assigned. The getter
										/// treats null as 0, so a new instance reports 0 without
										/// calling DebiteInt.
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
										public int ResourcePerHour;
										public int ManaCapacity;
										public int MainBuildingLv;
										/// <summary>
										/// Same scheme as Hitpoints: unset reads as 0, and each set
										/// replaces the array.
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
        public ManaSourceProperty()
		{
									}

        public void FillByDb(db_base data)
		{
			// Assigning Hitpoints and Exp here goes through their setters, so the row values are
			// stored encoded. A non-db_mana_source argument makes db_data null, and the first read
			// throws NullReferenceException.
			var db_data = data as db_mana_source;
							
									this.Level = db_data.Level;
										Hitpoints = db_data.Hitpoints;
										UpgradingCostGold = db_data.UpgradingCostGold;
										UpgradingTime = db_data.UpgradingTime;
										ResourcePerHour = db_data.ResourcePerHour;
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
            RecordHelper.WriteInt(stream, ResourcePerHour);
            RecordHelper.WriteInt(stream, ManaCapacity);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            RecordHelper.WriteInt(stream, Exp);
				}

        public override void DeSerialize(MemoryStream stream)
        {
            // Must mirror Serialize's order. Hitpoints and Exp are re-encoded by their setters as
            // they are read.
            this.Level = RecordHelper.ReadInt(stream);
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostGold = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            ResourcePerHour = RecordHelper.ReadInt(stream);
            ManaCapacity = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
				}
    }
}
