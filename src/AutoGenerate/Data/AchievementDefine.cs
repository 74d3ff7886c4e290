/*
 * Holds one achievement definition row and moves it between three forms. FillByDb copies it out of
 * a db_achievement_define database object, Serialize writes it to a MemoryStream through
 * RecordHelper, and DeSerialize reads it back. The stream carries no field names, so the two
 * stream methods must visit all twelve fields in the same order, pairing each write with the
 * matching read. Enum fields travel as their int values, and RequirementType travels as a string.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class AchievementDefine : PropertyBase
    {
        public AchievementType Id;
        public int GroupId;
        public int PointValue;
        public RewardType RewardType1;
        public int RewardNum1;
        public RewardType RewardType2;
        public int RewardNum2;
        public TriggerType TriggerType;
        public string RequirementType;
        public CompareType CompareType;
        public int CompareValue;
        public int UnlockTitleId;

        public void FillByDb(db_base data)
        {
            // data must be a db_achievement_define. For any other type, or for null, the as cast
            // gives null and the first field copy throws NullReferenceException.
            db_achievement_define src = data as db_achievement_define;
            
			Id = src.Id;
			GroupId = src.GroupId;
			PointValue = src.PointValue;
			RewardType1 = src.RewardType1;
			RewardNum1 = src.RewardNum1;
			RewardType2 = src.RewardType2;
			RewardNum2 = src.RewardNum2;
			TriggerType = src.TriggerType;
			RequirementType = src.RequirementType;
			CompareType = src.CompareType;
			CompareValue = src.CompareValue;
			UnlockTitleId = src.UnlockTitleId;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            // Enums are written as their underlying int; for example, Id is cast to int here.
            // Adding, removing or reordering a line here needs the same change in DeSerialize, or
            // every later field is misread.
            RecordHelper.WriteInt(stream, (int)Id);
            RecordHelper.WriteInt(stream, GroupId);
            RecordHelper.WriteInt(stream, PointValue);
            RecordHelper.WriteInt(stream, (int)RewardType1);
            RecordHelper.WriteInt(stream, RewardNum1);
            RecordHelper.WriteInt(stream, (int)RewardType2);
            RecordHelper.WriteInt(stream, RewardNum2);
            RecordHelper.WriteInt(stream, (int)TriggerType);
            RecordHelper.WriteString(stream, RequirementType);
            RecordHelper.WriteInt(stream, (int)CompareType);
            RecordHelper.WriteInt(stream, CompareValue);
            RecordHelper.WriteInt(stream, UnlockTitleId);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            // The cast back does not check the number against the enum, so a value with no named
            // member still loads as that raw number.
            Id = (AchievementType)RecordHelper.ReadInt(stream);
            GroupId = RecordHelper.ReadInt(stream);
            PointValue = RecordHelper.ReadInt(stream);
            RewardType1 = (RewardType)RecordHelper.ReadInt(stream);
            RewardNum1 = RecordHelper.ReadInt(stream);
            RewardType2 = (RewardType)RecordHelper.ReadInt(stream);
            RewardNum2 = RecordHelper.ReadInt(stream);
            TriggerType = (TriggerType)RecordHelper.ReadInt(stream);
            RequirementType = RecordHelper.ReadString(stream);
            CompareType = (CompareType)RecordHelper.ReadInt(stream);
            CompareValue = RecordHelper.ReadInt(stream);
            UnlockTitleId = RecordHelper.ReadInt(stream);
        }

    }
}
