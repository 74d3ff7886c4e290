/*
 * Holds one level of a skill's values, a number, a distance, a recharge time and a cooldown,
 * copied from a db_skill_warp row and moved through a MemoryStream as five ints. WarpDistance,
 * RechargeTime and BattlefieldCoolDown are held only as BufferBite.Bite byte arrays and decoded by
 * DebiteInt on each get, so their setters run during FillByDb and DeSerialize alike.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class NinjaSkillWarpProperty : PropertyBase
	{
										public int Level;
										public int Number;
										/// <summary>
										/// Null until WarpDistance is set, which the getter reports
										/// as 0. The two other encoded values behave the same way.
										/// </summary>
										private byte[] _WarpDistanceBytes;
					public int WarpDistance
			{
					get
					{
						if (_WarpDistanceBytes == null)
						{
							return 0;
						}
						return BufferBite.DebiteInt(_WarpDistanceBytes);
					}
					set { 
						_WarpDistanceBytes = BufferBite.Bite(value);
						}
			}								
										private byte[] _RechargeTimeBytes;
					public int RechargeTime
			{
					get
					{
						if (_RechargeTimeBytes == null)
						{
							return 0;
						}
						return BufferBite.DebiteInt(_RechargeTimeBytes);
					}
					set { 
						_RechargeTimeBytes = BufferBite.Bite(value);
						}
			}								
										private byte[] _BattlefieldCoolDownBytes;
					public int BattlefieldCoolDown
			{
					get
					{
						if (_BattlefieldCoolDownBytes == null)
						{
							return 0;
						}
						return BufferBite.DebiteInt(_BattlefieldCoolDownBytes);
					}
					set { 
						_BattlefieldCoolDownBytes = BufferBite.Bite(value);
						}
			}								
        public NinjaSkillWarpProperty()
		{
									}

        public void FillByDb(db_base data)
		{
			// A non-db_skill_warp argument leaves db_data null, and the first field read throws
			// NullReferenceException.
			var db_data = data as db_skill_warp;
							
									this.Level = db_data.Level;
										Number = db_data.Number;
										WarpDistance = db_data.WarpDistance;
										RechargeTime = db_data.RechargeTime;
										BattlefieldCoolDown = db_data.BattlefieldCoolDown;
													}

        public override void Serialize(MemoryStream stream)
        {
            // Level, Number, WarpDistance, RechargeTime, BattlefieldCoolDown: DeSerialize depends
            // on this exact order.
            RecordHelper.WriteInt(stream, this.Level);
            RecordHelper.WriteInt(stream, Number);
            RecordHelper.WriteInt(stream, WarpDistance);
            RecordHelper.WriteInt(stream, RechargeTime);
            RecordHelper.WriteInt(stream, BattlefieldCoolDown);
				}

        public override void DeSerialize(MemoryStream stream)
        {
            // Reads the five ints back in Serialize's order.
            this.Level = RecordHelper.ReadInt(stream);
            Number = RecordHelper.ReadInt(stream);
            WarpDistance = RecordHelper.ReadInt(stream);
            RechargeTime = RecordHelper.ReadInt(stream);
            BattlefieldCoolDown = RecordHelper.ReadInt(stream);
				}
    }
}
