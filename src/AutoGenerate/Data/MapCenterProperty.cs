/*
 * Holds one level's hit points, upgrade cost and time, required main building level and experience
 * for a map center. The values are filled from a db_map_center row and stored on a MemoryStream as
 * six ints in a fixed order. Hitpoints and Exp are held as BufferBite byte arrays and decoded with
 * DebiteInt on each get.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class MapCenterProperty : PropertyBase
	{
										public int Level;
										/// <summary>
										/// Null until Hitpoints is set, which the getter reports as
										/// 0.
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
										public int MainBuildingLv;
										/// <summary>
										/// Unset Exp likewise reads as 0.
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
        public MapCenterProperty()
		{
									}

        public void FillByDb(db_base data)
		{
			// A non-db_map_center argument leaves db_data null, so the first read throws. The
			// Hitpoints and Exp assignments go through their encoding setters.
			var db_data = data as db_map_center;
							
									this.Level = db_data.Level;
										Hitpoints = db_data.Hitpoints;
										UpgradingCostGold = db_data.UpgradingCostGold;
										UpgradingTime = db_data.UpgradingTime;
										MainBuildingLv = db_data.MainBuildingLv;
										Exp = db_data.Exp;
													}

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, this.Level);
            RecordHelper.WriteInt(stream, Hitpoints);
            RecordHelper.WriteInt(stream, UpgradingCostGold);
            RecordHelper.WriteInt(stream, UpgradingTime);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            RecordHelper.WriteInt(stream, Exp);
				}

        public override void DeSerialize(MemoryStream stream)
        {
            // Reads Level, Hitpoints, UpgradingCostGold, UpgradingTime, MainBuildingLv, Exp,
            // matching Serialize.
            this.Level = RecordHelper.ReadInt(stream);
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostGold = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
				}
    }
}
