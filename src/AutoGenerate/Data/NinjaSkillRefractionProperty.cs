/*
 * Holds one level of a skill's values: a number, an added DPS float, a shield count and three
 * timing values. The values are filled from a db_skill_refraction row and moved through a
 * MemoryStream in a fixed order of int, int, float, then four ints. LastTime, RechargeTime and
 * BattlefieldCoolDown are stored only as BufferBite byte arrays and decoded with
 * BufferBite.DebiteInt on each get. The other members are plain fields.
 */
using System;
using System.IO;
using AutoGenerate.Type;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
	[Serializable]
    public class NinjaSkillRefractionProperty : PropertyBase
	{
										public int Level;
										public int Number;
										public float AddDps;
										public int ShieldNumber;
										/// <summary>
										/// Null until LastTime is first set, and the getter reports
										/// 0 in that case. RechargeTime and BattlefieldCoolDown
										/// below follow the same rule.
										/// </summary>
										private byte[] _LastTimeBytes;
					public int LastTime
			{
					get
					{
						if (_LastTimeBytes == null)
						{
							return 0;
						}
						return BufferBite.DebiteInt(_LastTimeBytes);
					}
					set { 
						_LastTimeBytes = BufferBite.Bite(value);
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
        public NinjaSkillRefractionProperty()
		{
									}

        public void FillByDb(db_base data)
		{
			// The argument must be a db_skill_refraction. Otherwise db_data is null and the Level
			// read throws. The three timing assignments go through their setters and are stored
			// encoded.
			var db_data = data as db_skill_refraction;
							
									this.Level = db_data.Level;
										Number = db_data.Number;
										AddDps = db_data.AddDps;
										ShieldNumber = db_data.ShieldNumber;
										LastTime = db_data.LastTime;
										RechargeTime = db_data.RechargeTime;
										BattlefieldCoolDown = db_data.BattlefieldCoolDown;
													}

        public override void Serialize(MemoryStream stream)
        {
            // AddDps is the only float and is written third. DeSerialize must read it with
            // ReadFloat at the same spot, or every later int is misread.
            RecordHelper.WriteInt(stream, this.Level);
            RecordHelper.WriteInt(stream, Number);
            RecordHelper.WriteFloat(stream, AddDps);
            RecordHelper.WriteInt(stream, ShieldNumber);
            RecordHelper.WriteInt(stream, LastTime);
            RecordHelper.WriteInt(stream, RechargeTime);
            RecordHelper.WriteInt(stream, BattlefieldCoolDown);
				}

        public override void DeSerialize(MemoryStream stream)
        {
            // Mirrors Serialize. The timing values are re-encoded by their setters as they are
            // read.
            this.Level = RecordHelper.ReadInt(stream);
            Number = RecordHelper.ReadInt(stream);
            AddDps = RecordHelper.ReadFloat(stream);
            ShieldNumber = RecordHelper.ReadInt(stream);
            LastTime = RecordHelper.ReadInt(stream);
            RechargeTime = RecordHelper.ReadInt(stream);
            BattlefieldCoolDown = RecordHelper.ReadInt(stream);
				}
    }
}
