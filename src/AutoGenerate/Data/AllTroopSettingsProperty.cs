/*
 * Holds one troop's settings row. TrainingTime, Speed, Range and BarracksLevelRequired are not
 * plain fields: each property stores its value in a private byte array through BufferBite and
 * decodes it on every read, while the other fields are ordinary. FillByDb and DeSerialize assign
 * through these properties, and Serialize reads them back out. The stream therefore holds plain
 * ints and floats in declaration order.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AllTroopSettingsProperty : PropertyBase
    {
        public TroopName TroopName;
        public int HousingSpace;
        /// <summary>
        /// Backing bytes for TrainingTime. The array stays null until the property is first set.
        /// </summary>
        private byte[] _TrainingTimeBytes;

        public int TrainingTime
        {
            get
            {
                // Before the first set, the property reads as 0 instead of decoding a null array.
                if(_TrainingTimeBytes == null)
                {
                    return 0;
                }
                return BufferBite.DebiteInt(_TrainingTimeBytes);
            }
            set
            {
                // The int is widened to long before BufferBite.Bite, while the getter decodes with
                // DebiteInt. Every set replaces the whole array.
                _TrainingTimeBytes = BufferBite.Bite((long)value);
            }
        }
        private byte[] _SpeedBytes;

        public int Speed
        {
            get
            {
                if(_SpeedBytes == null)
                {
                    return 0;
                }
                return BufferBite.DebiteInt(_SpeedBytes);
            }
            set
            {
                _SpeedBytes = BufferBite.Bite((long)value);
            }
        }
        private byte[] _RangeBytes;

        public float Range
        {
            get
            {
                if(_RangeBytes == null)
                {
                    // An unset Range reads as 0f.
                    return 0f;
                }
                return BufferBite.DebiteFloat(_RangeBytes);
            }
            set
            {
                // Range passes the float straight to Bite and reads it back with DebiteFloat,
                // unlike the int properties, which widen to long first.
                _RangeBytes = BufferBite.Bite(value);
            }
        }
        private byte[] _BarracksLevelRequiredBytes;

        public int BarracksLevelRequired
        {
            get
            {
                if(_BarracksLevelRequiredBytes == null)
                {
                    return 0;
                }
                return BufferBite.DebiteInt(_BarracksLevelRequiredBytes);
            }
            set
            {
                _BarracksLevelRequiredBytes = BufferBite.Bite((long)value);
            }
        }
        public TargetType TargetType;
        public DamageType DamageType;
        public Favorite Favorite;
        public BulletName BulletName;
        public int TargetValue;
        public TargetType TroopSelfType;
        public UnitScale TroopUnitScale;
        public float BeatBackRemove;
        public float BeatBackPauseTime;
        public float FavoriteAdvantage;
        public float SizeAdjust;

        public void FillByDb(db_base data)
        {
            // data must be a db_troop_settings. Otherwise src is null and the first copy throws
            // NullReferenceException.
            db_troop_settings src = data as db_troop_settings;
            
			TroopName = src.TroopName;
			HousingSpace = src.HousingSpace;
			// This line and the next three go through the property setters, so each copy encodes
			// the db value into a new byte array.
			TrainingTime = src.TrainingTime;
			Speed = src.Speed;
			Range = src.Range;
			BarracksLevelRequired = src.BarracksLevelRequired;
			TargetType = src.TargetType;
			DamageType = src.DamageType;
			Favorite = src.Favorite;
			BulletName = src.BulletName;
			TargetValue = src.TargetValue;
			TroopSelfType = src.TroopSelfType;
			TroopUnitScale = src.TroopUnitScale;
			BeatBackRemove = src.BeatBackRemove;
			BeatBackPauseTime = src.BeatBackPauseTime;
			FavoriteAdvantage = src.FavoriteAdvantage;
			SizeAdjust = src.SizeAdjust;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, (int)TroopName);
            RecordHelper.WriteInt(stream, HousingSpace);
            // Serialize calls the getters, so the stream receives the decoded values, not the
            // stored bytes.
            RecordHelper.WriteInt(stream, TrainingTime);
            RecordHelper.WriteInt(stream, Speed);
            RecordHelper.WriteFloat(stream, Range);
            RecordHelper.WriteInt(stream, BarracksLevelRequired);
            RecordHelper.WriteInt(stream, (int)TargetType);
            RecordHelper.WriteInt(stream, (int)DamageType);
            RecordHelper.WriteInt(stream, (int)Favorite);
            RecordHelper.WriteInt(stream, (int)BulletName);
            RecordHelper.WriteInt(stream, TargetValue);
            RecordHelper.WriteInt(stream, (int)TroopSelfType);
            RecordHelper.WriteInt(stream, (int)TroopUnitScale);
            RecordHelper.WriteFloat(stream, BeatBackRemove);
            RecordHelper.WriteFloat(stream, BeatBackPauseTime);
            RecordHelper.WriteFloat(stream, FavoriteAdvantage);
            RecordHelper.WriteFloat(stream, SizeAdjust);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            TroopName = (TroopName)RecordHelper.ReadInt(stream);
            HousingSpace = RecordHelper.ReadInt(stream);
            // Reading back goes through the setters again, which re-encode each value into its
            // byte array.
            TrainingTime = RecordHelper.ReadInt(stream);
            Speed = RecordHelper.ReadInt(stream);
            Range = RecordHelper.ReadFloat(stream);
            BarracksLevelRequired = RecordHelper.ReadInt(stream);
            TargetType = (TargetType)RecordHelper.ReadInt(stream);
            DamageType = (DamageType)RecordHelper.ReadInt(stream);
            Favorite = (Favorite)RecordHelper.ReadInt(stream);
            BulletName = (BulletName)RecordHelper.ReadInt(stream);
            TargetValue = RecordHelper.ReadInt(stream);
            TroopSelfType = (TargetType)RecordHelper.ReadInt(stream);
            TroopUnitScale = (UnitScale)RecordHelper.ReadInt(stream);
            BeatBackRemove = RecordHelper.ReadFloat(stream);
            BeatBackPauseTime = RecordHelper.ReadFloat(stream);
            FavoriteAdvantage = RecordHelper.ReadFloat(stream);
            SizeAdjust = RecordHelper.ReadFloat(stream);
        }

    }
}
