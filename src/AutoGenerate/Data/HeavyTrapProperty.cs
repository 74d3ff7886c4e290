/*
 * Holds one level's stats for the heavy trap. Nine values are kept only as private byte arrays
 * behind properties that go through BufferBite: Hitpoints, Damage, Range, Radius, Delay, AoeLimit,
 * Exp, AutoFillCountMax and FillOneCost. Integer ones are read back with DebiteInt and the two
 * Single ones with DebiteFloat, while the rest are plain fields. FillByDb copies a db_heavy_trap
 * record through these members. Serialize and DeSerialize move fifteen values through a stream in
 * one fixed order: thirteen as Int32 and Radius and Delay as floats.
 */
using System;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class HeavyTrapProperty : PropertyBase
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
        /// 升级花费金币
        /// </summary>
        public Int32 UpgradingCostGold;
        /// <summary>
        /// 升级所需时间
        /// </summary>
        public Int32 UpgradingTime;
        /// <summary>
        /// 升级所需主建筑等级
        /// </summary>
        public Int32 MainBuildingLv;
        /// <summary>
        /// 目标类型
        /// </summary>
        public TargetType TargetType;
        /// <summary>
        /// 伤害类型
        /// </summary>
        public DamageType DamageType;
        /// <summary>
        /// Each of these arrays backs the property of the matching name below and stays null until
        /// that property is set.
        /// </summary>
        private Byte[] _DamageBytes;
        private Byte[] _RangeBytes;
        private Byte[] _RadiusBytes;
        private Byte[] _DelayBytes;
        private Byte[] _AoeLimitBytes;
        private Byte[] _ExpBytes;
        private Byte[] _AutoFillCountMaxBytes;
        private Byte[] _FillOneCostBytes;

        public HeavyTrapProperty()
        {
        }

        /// <summary>
        /// 生命
        /// </summary>
        public Int32 Hitpoints
        {
            // A null array makes the getter return 0, so a new instance reports 0 before FillByDb
            // or DeSerialize runs.
            get { return _HitpointsBytes == null ? 0 : BufferBite.DebiteInt(_HitpointsBytes); }
            set { _HitpointsBytes = BufferBite.Bite(value); }
        }
        /// <summary>
        /// 伤害
        /// </summary>
        public Int32 Damage
        {
            get { return _DamageBytes == null ? 0 : BufferBite.DebiteInt(_DamageBytes); }
            // Each set replaces the array with the new result of BufferBite.Bite.
            set { _DamageBytes = BufferBite.Bite(value); }
        }
        /// <summary>
        /// 范围（格）
        /// </summary>
        public Int32 Range
        {
            get { return _RangeBytes == null ? 0 : BufferBite.DebiteInt(_RangeBytes); }
            set { _RangeBytes = BufferBite.Bite(value); }
        }
        /// <summary>
        /// 半径（格）
        /// </summary>
        public Single Radius
        {
            // Unlike the Int32 properties, this getter decodes with DebiteFloat. A null array
            // still gives 0.
            get { return _RadiusBytes == null ? 0 : BufferBite.DebiteFloat(_RadiusBytes); }
            set { _RadiusBytes = BufferBite.Bite(value); }
        }
        /// <summary>
        /// 攻击间隔
        /// </summary>
        public Single Delay
        {
            // Delay is the other Single property and follows the same float path as Radius.
            get { return _DelayBytes == null ? 0 : BufferBite.DebiteFloat(_DelayBytes); }
            set { _DelayBytes = BufferBite.Bite(value); }
        }
        /// <summary>
        /// 目标上限（AOE）
        /// </summary>
        public Int32 AoeLimit
        {
            get { return _AoeLimitBytes == null ? 0 : BufferBite.DebiteInt(_AoeLimitBytes); }
            set { _AoeLimitBytes = BufferBite.Bite(value); }
        }
        public Int32 Exp
        {
            get { return _ExpBytes == null ? 0 : BufferBite.DebiteInt(_ExpBytes); }
            set { _ExpBytes = BufferBite.Bite(value); }
        }
        public Int32 AutoFillCountMax
        {
            get { return _AutoFillCountMaxBytes == null ? 0 : BufferBite.DebiteInt(_AutoFillCountMaxBytes); }
            set { _AutoFillCountMaxBytes = BufferBite.Bite(value); }
        }
        public Int32 FillOneCost
        {
            get { return _FillOneCostBytes == null ? 0 : BufferBite.DebiteInt(_FillOneCostBytes); }
            set { _FillOneCostBytes = BufferBite.Bite(value); }
        }

        public void FillByDb(db_base data)
        {
            // The argument must be a db_heavy_trap. The as cast gives null for any other type, and
            // the next line throws.
            var dbInfo = data as DbClass.db_heavy_trap;
            Level = dbInfo.Level;
            Hitpoints = dbInfo.Hitpoints;
            UpgradingCostGold = dbInfo.UpgradingCostGold;
            UpgradingTime = dbInfo.UpgradingTime;
            MainBuildingLv = dbInfo.MainBuildingLv;
            // TargetType and DamageType are plain enum fields, each named the same as its type.
            TargetType = dbInfo.TargetType;
            DamageType = dbInfo.DamageType;
            // From here, most assignments go through property setters and are stored as bytes.
            Damage = dbInfo.Damage;
            Range = dbInfo.Range;
            Radius = dbInfo.Radius;
            Delay = dbInfo.Delay;
            AoeLimit = dbInfo.AoeLimit;
            Exp = dbInfo.Exp;
            AutoFillCountMax = dbInfo.AutoFillCountMax;
            FillOneCost = dbInfo.FillOneCost;
        }

        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, Level);
            // Properties are read through their getters, so Serialize writes decoded numbers, not
            // the stored bytes.
            RecordHelper.WriteInt(stream, Hitpoints);
            RecordHelper.WriteInt(stream, UpgradingCostGold);
            RecordHelper.WriteInt(stream, UpgradingTime);
            RecordHelper.WriteInt(stream, MainBuildingLv);
            // Both enums are written as their Int32 values.
            RecordHelper.WriteInt(stream, (Int32)TargetType);
            RecordHelper.WriteInt(stream, (Int32)DamageType);
            RecordHelper.WriteInt(stream, Damage);
            RecordHelper.WriteInt(stream, Range);
            // Radius and Delay are the only floats in the record. DeSerialize must call ReadFloat
            // at exactly these two positions.
            RecordHelper.WriteFloat(stream, Radius);
            RecordHelper.WriteFloat(stream, Delay);
            RecordHelper.WriteInt(stream, AoeLimit);
            RecordHelper.WriteInt(stream, Exp);
            RecordHelper.WriteInt(stream, AutoFillCountMax);
            RecordHelper.WriteInt(stream, FillOneCost);
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // Reads the fifteen values in the order Serialize wrote them. Any change to one method
            // needs the same change in the other.
            Level = RecordHelper.ReadInt(stream);
            Hitpoints = RecordHelper.ReadInt(stream);
            UpgradingCostGold = RecordHelper.ReadInt(stream);
            UpgradingTime = RecordHelper.ReadInt(stream);
            MainBuildingLv = RecordHelper.ReadInt(stream);
            // Field and type share the name TargetType. In this cast the name means the enum type,
            // and any Int32 read becomes a value of it.
            TargetType = (TargetType)RecordHelper.ReadInt(stream);
            DamageType = (DamageType)RecordHelper.ReadInt(stream);
            // Each property assignment from here passes the read value through BufferBite.Bite
            // into its backing array.
            Damage = RecordHelper.ReadInt(stream);
            Range = RecordHelper.ReadInt(stream);
            // The float reads must match the WriteFloat calls for Radius and Delay. An Int32 read
            // here would misalign the rest of the record.
            Radius = RecordHelper.ReadFloat(stream);
            Delay = RecordHelper.ReadFloat(stream);
            AoeLimit = RecordHelper.ReadInt(stream);
            Exp = RecordHelper.ReadInt(stream);
            AutoFillCountMax = RecordHelper.ReadInt(stream);
            FillOneCost = RecordHelper.ReadInt(stream);
        }
    }
}
