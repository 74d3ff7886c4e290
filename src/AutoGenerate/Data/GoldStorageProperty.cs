/*
 * Holds one level's stats for the gold storage. Hitpoints and Exp are kept as private byte arrays
 * behind properties that pass through BufferBite.Bite and BufferBite.DebiteInt, while the rest are
 * plain Int32 fields. FillByDb copies a db_gold_storage record, and Serialize and DeSerialize move
 * seven Int32 values in one fixed order.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;

namespace AutoGenerate.Data
{
    [Serializable]
    public class GoldStorageProperty : PropertyBase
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
        /// 可储存矿 
        /// </summary>
        public Int32 GoldCapacity;
        /// <summary>
        /// 升级所需主建筑等级
        /// </summary>
        public Int32 MainBuildingLv;
        /// <summary>
        /// Backing store for Exp. It stays null until the property is first set.
        /// </summary>
        private Byte[] _ExpBytes;

        public GoldStorageProperty()
        {
        }

        /// <summary>
        /// 生命
        /// </summary>
        public Int32 Hitpoints
        {
            // A null array makes the getter return 0, which is the value a new instance reports
            // before FillByDb or DeSerialize runs.
            get { return _HitpointsBytes == null ? 0 : BufferBite.DebiteInt(_HitpointsBytes); }
            set { _HitpointsBytes = BufferBite.Bite(value); }
        }
        public Int32 Exp
        {
            get { return _ExpBytes == null ? 0 : BufferBite.DebiteInt(_ExpBytes); }
            set { _ExpBytes = BufferBite.Bite(value); }
        }

        /// <summary>
        /// The argument must be a db_gold_storage. The as cast gives null for any other type, and
        /// the next line throws.
        /// </summary>
        public void FillByDb(db_base data)
        {
            var dbInfo = data as DbClass.db_gold_storage;
            Level = dbInfo.Level;
            Hitpoints = dbInfo.Hitpoints;
            UpgradingCostMana = dbInfo.UpgradingCostMana;
            UpgradingTime = dbInfo.UpgradingTime;
            GoldCapacity = dbInfo.GoldCapacity;
            MainBuildingLv = dbInfo.MainBuildingLv;
            Exp = dbInfo.Exp;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Level);
            // Written through the getter, so the stream gets the decoded number.
            RecordHelper.WriteInt(stream, Hitpoints);
            RecordHelper.WriteInt(stream, UpgradingCostMana);
            RecordHelper.WriteInt(stream, UpgradingTime);
            RecordHelper.WriteInt(stream, GoldCapacity);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            RecordHelper.WriteInt(stream, Exp);
        }

        public override void DeSerialize(MemoryStream stream)
        {
            Level = RecordHelper.ReadInt(stream);
            // The property setter stores the read value in byte form again.
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostMana = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            GoldCapacity = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
        }
    }
}
