/*
 * Holds one alliance center level row, with the same fill, write and read methods as the other
 * property rows. Exp alone is stored as a byte array through BufferBite and exposed through a
 * property that returns 0 while unset. Its place in the stream differs from its declaration order:
 * Serialize writes Exp after TroopCapacity, and DeSerialize reads it in that same last slot.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AllianceCenterProperty : PropertyBase
    {
        //Level
        public int Level;
        //血量
        public int Hitpoints;
        //升级所需的金币
        public int UpgradingCostGold;
        //升级时间（秒）
        public int UpgradingTime;
        //主基地等级
        public int MainBuildingLv;
        /// <summary>
        /// Backing bytes for Exp. The setter widens the int to long before encoding, and the getter
        /// decodes with DebiteInt.
        /// </summary>
        private byte[] _ExpBytes;

        //联盟经验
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
            set
            {
                _ExpBytes = BufferBite.Bite((long)value);
            }
        }
        //出资金库金币容量
        public int GoldCapacity;
        //出资金库魔力值容量
        public int ManaCapacity;
        //出资金库兵力容量
        public int TroopCapacity;

        public void FillByDb(db_base data)
        {
            // data must be a db_alliance_center. Otherwise src is null and the first copy throws
            // NullReferenceException.
            db_alliance_center src = data as db_alliance_center;
            
			Level = src.Level;
			Hitpoints = src.Hitpoints;
			UpgradingCostGold = src.UpgradingCostGold;
			UpgradingTime = src.UpgradingTime;
			MainBuildingLv = src.MainBuildingLv;
			// Assigning through the property encodes the db value into _ExpBytes.
			Exp = src.Exp;
			GoldCapacity = src.GoldCapacity;
			ManaCapacity = src.ManaCapacity;
			TroopCapacity = src.TroopCapacity;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Level);
            RecordHelper.WriteInt(stream, Hitpoints);
            RecordHelper.WriteInt(stream, UpgradingCostGold);
            RecordHelper.WriteInt(stream, UpgradingTime);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            RecordHelper.WriteInt(stream, GoldCapacity);
            RecordHelper.WriteInt(stream, ManaCapacity);
            RecordHelper.WriteInt(stream, TroopCapacity);
            // Exp comes last in the stream rather than in its declared place. Moving only this
            // line, or only the last read in DeSerialize, would misread GoldCapacity,
            // ManaCapacity, TroopCapacity and Exp.
            RecordHelper.WriteInt(stream, Exp);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            Level = RecordHelper.ReadInt(stream);
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostGold = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            GoldCapacity = RecordHelper.ReadInt(stream);
            ManaCapacity = RecordHelper.ReadInt(stream);
            TroopCapacity = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
        }

    }
}
