/*
 * Holds one hero's settings row: FillByDb copies it from a db_hero_settings object, Serialize
 * writes it to a MemoryStream, and DeSerialize rebuilds it from the same bytes. The layout starts
 * with HeroName as an int, then the HeroSkills string array as a short count plus one string per
 * element, then the remaining ints, enums and floats in declaration order. Both stream methods
 * must keep this exact sequence, because the stream has no field markers.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AllHeroSettingsProperty : PropertyBase
    {
        public HeroName HeroName;
        public string[] HeroSkills;
        public CostType HireCostType;
        public int HireCost;
        public float Range;
        public int ShrineLevelRequired;
        public TargetType TargetType;
        public DamageType DamageType;
        public Favorite Favorite;
        public BulletName BulletName;
        public int TargetValue;
        public TargetType HeroSelfType;
        public string TextID;
        public UnitScale HeroUnitScale;
        public float BeatBackRemove;
        public float BeatBackPauseTime;
        public float FavoriteAdvantage;
        public float SizeAdjust;

        public void FillByDb(db_base data)
        {
            // data must be a db_hero_settings. Any other type or null makes src null, and the
            // first copy throws NullReferenceException.
            db_hero_settings src = data as db_hero_settings;
            
			HeroName = src.HeroName;
			// HeroSkills is assigned by reference, so this object and the db row share one array.
			HeroSkills = src.HeroSkills;
			HireCostType = src.HireCostType;
			HireCost = src.HireCost;
			Range = src.Range;
			ShrineLevelRequired = src.ShrineLevelRequired;
			TargetType = src.TargetType;
			DamageType = src.DamageType;
			Favorite = src.Favorite;
			BulletName = src.BulletName;
			TargetValue = src.TargetValue;
			HeroSelfType = src.HeroSelfType;
			TextID = src.TextID;
			HeroUnitScale = src.HeroUnitScale;
			BeatBackRemove = src.BeatBackRemove;
			BeatBackPauseTime = src.BeatBackPauseTime;
			FavoriteAdvantage = src.FavoriteAdvantage;
			SizeAdjust = src.SizeAdjust;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteInt(stream, (int)HeroName);
            // HeroSkills must be non-null and hold at most 32767 strings for the short count to
            // read back the same. For skills {"a", "b"} this writes 2, then both strings in order.
            RecordHelper.WriteShort(stream, (short)HeroSkills.Length);
            foreach(string v in HeroSkills)
            {
                RecordHelper.WriteString(stream, v);
            }
            RecordHelper.WriteInt(stream, (int)HireCostType);
            RecordHelper.WriteInt(stream, HireCost);
            RecordHelper.WriteFloat(stream, Range);
            RecordHelper.WriteInt(stream, ShrineLevelRequired);
            RecordHelper.WriteInt(stream, (int)TargetType);
            RecordHelper.WriteInt(stream, (int)DamageType);
            RecordHelper.WriteInt(stream, (int)Favorite);
            RecordHelper.WriteInt(stream, (int)BulletName);
            RecordHelper.WriteInt(stream, TargetValue);
            // HeroSelfType reuses the TargetType enum, so it is written and read with the same int
            // cast as TargetType. It still occupies its own slot in the stream.
            RecordHelper.WriteInt(stream, (int)HeroSelfType);
            RecordHelper.WriteString(stream, TextID);
            RecordHelper.WriteInt(stream, (int)HeroUnitScale);
            RecordHelper.WriteFloat(stream, BeatBackRemove);
            RecordHelper.WriteFloat(stream, BeatBackPauseTime);
            RecordHelper.WriteFloat(stream, FavoriteAdvantage);
            RecordHelper.WriteFloat(stream, SizeAdjust);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            HeroName = (HeroName)RecordHelper.ReadInt(stream);
            short length;
            length = RecordHelper.ReadShort(stream);
            // The array is sized from the count before any string is read. A count of 0 gives an
            // empty array, not null.
            HeroSkills = new string[length];
            for(int i = 0; i < length; ++i)
            {
                HeroSkills[i] = RecordHelper.ReadString(stream);
            }
            HireCostType = (CostType)RecordHelper.ReadInt(stream);
            HireCost = RecordHelper.ReadInt(stream);
            Range = RecordHelper.ReadFloat(stream);
            ShrineLevelRequired = RecordHelper.ReadInt(stream);
            TargetType = (TargetType)RecordHelper.ReadInt(stream);
            DamageType = (DamageType)RecordHelper.ReadInt(stream);
            Favorite = (Favorite)RecordHelper.ReadInt(stream);
            BulletName = (BulletName)RecordHelper.ReadInt(stream);
            TargetValue = RecordHelper.ReadInt(stream);
            HeroSelfType = (TargetType)RecordHelper.ReadInt(stream);
            TextID = RecordHelper.ReadString(stream);
            HeroUnitScale = (UnitScale)RecordHelper.ReadInt(stream);
            BeatBackRemove = RecordHelper.ReadFloat(stream);
            BeatBackPauseTime = RecordHelper.ReadFloat(stream);
            FavoriteAdvantage = RecordHelper.ReadFloat(stream);
            SizeAdjust = RecordHelper.ReadFloat(stream);
        }

    }
}
