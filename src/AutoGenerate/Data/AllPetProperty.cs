/*
 * Holds one pet's settings row, copied from a db_all_pet object by FillByDb and carried through a
 * MemoryStream by Serialize and DeSerialize. Every field is a fixed-size int, enum or float
 * written in declaration order, with enums as their int values. The two stream methods must
 * therefore list the same fields in the same order, with matching read and write types.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AllPetProperty : PropertyBase
    {
        public PetName PetName;
        public TargetType SelfTargetType;
        public float Range;
        public TargetType TargetType;
        public DamageType DamageType;
        public Favorite Favorite;
        public BulletName BulletName;
        public int TargetValue;
        public UnitScale PetUnitScale;
        public float BeatBackRemove;
        public float BeatBackPauseTime;
        public float FavoriteAdvantage;
        public float SizeAdjust;

        public void FillByDb(db_base data)
        {
            // data must be a db_all_pet. Otherwise the as cast leaves src null, and the first copy
            // throws NullReferenceException.
            db_all_pet src = data as db_all_pet;
            
			PetName = src.PetName;
			SelfTargetType = src.SelfTargetType;
			Range = src.Range;
			TargetType = src.TargetType;
			DamageType = src.DamageType;
			Favorite = src.Favorite;
			BulletName = src.BulletName;
			TargetValue = src.TargetValue;
			PetUnitScale = src.PetUnitScale;
			BeatBackRemove = src.BeatBackRemove;
			BeatBackPauseTime = src.BeatBackPauseTime;
			FavoriteAdvantage = src.FavoriteAdvantage;
			SizeAdjust = src.SizeAdjust;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            // SelfTargetType and TargetType both use the TargetType enum but are separate slots in
            // the stream. Swapping their lines in only one method would swap their values on load.
            RecordHelper.WriteInt(stream, (int)PetName);
            RecordHelper.WriteInt(stream, (int)SelfTargetType);
            RecordHelper.WriteFloat(stream, Range);
            RecordHelper.WriteInt(stream, (int)TargetType);
            RecordHelper.WriteInt(stream, (int)DamageType);
            RecordHelper.WriteInt(stream, (int)Favorite);
            RecordHelper.WriteInt(stream, (int)BulletName);
            RecordHelper.WriteInt(stream, TargetValue);
            RecordHelper.WriteInt(stream, (int)PetUnitScale);
            RecordHelper.WriteFloat(stream, BeatBackRemove);
            RecordHelper.WriteFloat(stream, BeatBackPauseTime);
            RecordHelper.WriteFloat(stream, FavoriteAdvantage);
            RecordHelper.WriteFloat(stream, SizeAdjust);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            // Enum casts accept any int, so a stored number with no named member loads unchanged.
            PetName = (PetName)RecordHelper.ReadInt(stream);
            SelfTargetType = (TargetType)RecordHelper.ReadInt(stream);
            Range = RecordHelper.ReadFloat(stream);
            TargetType = (TargetType)RecordHelper.ReadInt(stream);
            DamageType = (DamageType)RecordHelper.ReadInt(stream);
            Favorite = (Favorite)RecordHelper.ReadInt(stream);
            BulletName = (BulletName)RecordHelper.ReadInt(stream);
            TargetValue = RecordHelper.ReadInt(stream);
            PetUnitScale = (UnitScale)RecordHelper.ReadInt(stream);
            BeatBackRemove = RecordHelper.ReadFloat(stream);
            BeatBackPauseTime = RecordHelper.ReadFloat(stream);
            FavoriteAdvantage = RecordHelper.ReadFloat(stream);
            SizeAdjust = RecordHelper.ReadFloat(stream);
        }

    }
}
