/*
 * Holds one level's stats for the gold mine. Hitpoints and Exp are not plain fields: each lives in
 * a private byte array set from BufferBite.Bite and read through BufferBite.DebiteInt. The other
 * stats are plain Int32 fields. FillByDb copies a db_gold_mine record through these members, and
 * Serialize and DeSerialize move the eight Int32 values through a stream in one fixed order.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GoldMineProperty : PropertyBase
    {
        /// <summary>
        /// 等级
        /// </summary>
        public Int32 Level;
        /// <summary>
        /// 生命
        /// </summary>
        private Byte[] _HitpointsBytes;
        /// <summary>
        /// 升级花费矿 
        /// </summary>
        public Int32 UpgradingCostMana;
        /// <summary>
        /// 升级所需时间
        /// </summary>
        public Int32 UpgradingTime;
        /// <summary>
        /// 资源/小时
        /// </summary>
        public Int32 ResourcePerHour;
        /// <summary>
        /// 矿仓开采量
        /// </summary>
        public Int32 GoldCapacity;
        /// <summary>
        /// 升级所需主建筑等级
        /// </summary>
        public Int32 MainBuildingLv;
        /// <summary>
        /// Backing store for Exp. It stays null until Exp is first set.
        /// </summary>
        private Byte[] _ExpBytes;

        public GoldMineProperty()
        {
        }

        /// <summary>
        /// 生命
        /// </summary>
        public Int32 Hitpoints
        {
            // Before any assignment the array is null and the getter returns 0, so a fresh
            // instance reports 0 hitpoints.
            get { return _HitpointsBytes == null ? 0 : BufferBite.DebiteInt(_HitpointsBytes); }
            // Each set replaces the whole array with the new result of BufferBite.Bite.
            set { _HitpointsBytes = BufferBite.Bite(value); }
        }
        public Int32 Exp
        {
            get { return _ExpBytes == null ? 0 : BufferBite.DebiteInt(_ExpBytes); }
            set { _ExpBytes = BufferBite.Bite(value); }
        }

        public void FillByDb(db_base data)
        {
            // The argument must be a db_gold_mine. The as cast gives null for any other type, and
            // the next line throws.
            var dbInfo = data as DbClass.db_gold_mine;
            Level = dbInfo.Level;
            Hitpoints = dbInfo.Hitpoints;
            UpgradingCostMana = dbInfo.UpgradingCostMana;
            UpgradingTime = dbInfo.UpgradingTime;
            ResourcePerHour = dbInfo.ResourcePerHour;
            GoldCapacity = dbInfo.GoldCapacity;
            MainBuildingLv = dbInfo.MainBuildingLv;
            Exp = dbInfo.Exp;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Level);
            // Hitpoints is read through its getter, so the stream holds the decoded Int32, not the
            // stored bytes.
            RecordHelper.WriteInt(stream, Hitpoints);
            RecordHelper.WriteInt(stream, UpgradingCostMana);
            RecordHelper.WriteInt(stream, UpgradingTime);
            RecordHelper.WriteInt(stream, ResourcePerHour);
            RecordHelper.WriteInt(stream, GoldCapacity);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            RecordHelper.WriteInt(stream, Exp);
        }

        public override void DeSerialize(MemoryStream stream)
        {
            Level = RecordHelper.ReadInt(stream);
            // Assigning through the property passes the read value back through BufferBite.Bite
            // into _HitpointsBytes.
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostMana = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            ResourcePerHour = RecordHelper.ReadInt(stream);
            GoldCapacity = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
        }
    }
}
