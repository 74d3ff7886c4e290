/*
 * Holds one activity quest definition and moves it between a db_activityQuest_define database
 * object, a MemoryStream written by Serialize, and the fields again through DeSerialize. Scalars
 * are written in declaration order. Each of the four arrays is written as a short element count
 * followed by its elements, and DeSerialize rebuilds each array from that count before reading the
 * next field. Both methods share this layout and must change together, because one skipped or
 * mistyped read shifts every later value.
 */
using System;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Type;

namespace AutoGenerate.Data
{
    [Serializable]
    public class ActivityQuestDefine : PropertyBase
    {
        public long Id;
        public bool Activation;
        public QuestSortType QuestSortType;
        public string StartTime;
        public int PeriodTime;
        public int RepeatNum;
        public int MainBuildingLvLimitMin;
        public int MainBuildingLvLimitMax;
        public int[] Targets;
        public long[] NextQuests;
        public int BonusGold;
        public int BonusEnergy;
        public int BonusCrystal;
        public int[] BonusSoldierTypes;
        public int[] BonusSoldierNums;
        public string BonusItems;
        public string TitleId;
        public string DescriptionId;

        public void FillByDb(db_base data)
        {
            // data must be a db_activityQuest_define. Otherwise the as cast yields null and the
            // first field copy throws NullReferenceException.
            db_activityQuest_define src = data as db_activityQuest_define;
            
			Id = src.Id;
			Activation = src.Activation;
			QuestSortType = src.QuestSortType;
			StartTime = src.StartTime;
			PeriodTime = src.PeriodTime;
			RepeatNum = src.RepeatNum;
			MainBuildingLvLimitMin = src.MainBuildingLvLimitMin;
			MainBuildingLvLimitMax = src.MainBuildingLvLimitMax;
			// Arrays are reference types, so Targets, NextQuests and the two bonus soldier arrays
			// become the same instances the db object holds. Changing an element on either side
			// shows on the other.
			Targets = src.Targets;
			NextQuests = src.NextQuests;
			BonusGold = src.BonusGold;
			BonusEnergy = src.BonusEnergy;
			BonusCrystal = src.BonusCrystal;
			BonusSoldierTypes = src.BonusSoldierTypes;
			BonusSoldierNums = src.BonusSoldierNums;
			BonusItems = src.BonusItems;
			TitleId = src.TitleId;
			DescriptionId = src.DescriptionId;
        }
        
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteLong(stream, Id);
            RecordHelper.WriteBool(stream, Activation);
            RecordHelper.WriteInt(stream, (int)QuestSortType);
            RecordHelper.WriteString(stream, StartTime);
            RecordHelper.WriteInt(stream, PeriodTime);
            RecordHelper.WriteInt(stream, RepeatNum);
            RecordHelper.WriteInt(stream, MainBuildingLvLimitMin);
            RecordHelper.WriteInt(stream, MainBuildingLvLimitMax);
            // Each array is prefixed with its length cast to short, so it must be non-null and
            // hold at most 32767 elements to read back the same. For Targets {3, 7} this writes
            // count 2, then 3, then 7; an empty array writes only a count of 0.
            RecordHelper.WriteShort(stream, (short)Targets.Length);
            foreach(int v in Targets)
            {
                RecordHelper.WriteInt(stream, v);
            }
            // NextQuests elements are longs, so each is written with WriteLong and must be paired
            // with ReadLong in DeSerialize.
            RecordHelper.WriteShort(stream, (short)NextQuests.Length);
            foreach(long v in NextQuests)
            {
                RecordHelper.WriteLong(stream, v);
            }
            RecordHelper.WriteInt(stream, BonusGold);
            RecordHelper.WriteInt(stream, BonusEnergy);
            RecordHelper.WriteInt(stream, BonusCrystal);
            // BonusSoldierTypes and BonusSoldierNums go out as two separate arrays, each with its
            // own count. Nothing here checks that their lengths match.
            RecordHelper.WriteShort(stream, (short)BonusSoldierTypes.Length);
            foreach(int v in BonusSoldierTypes)
            {
                RecordHelper.WriteInt(stream, v);
            }
            RecordHelper.WriteShort(stream, (short)BonusSoldierNums.Length);
            foreach(int v in BonusSoldierNums)
            {
                RecordHelper.WriteInt(stream, v);
            }
            RecordHelper.WriteString(stream, BonusItems);
            RecordHelper.WriteString(stream, TitleId);
            RecordHelper.WriteString(stream, DescriptionId);
        }
        
        public override void DeSerialize(MemoryStream stream)
        {
            Id = RecordHelper.ReadLong(stream);
            Activation = RecordHelper.ReadBool(stream);
            QuestSortType = (QuestSortType)RecordHelper.ReadInt(stream);
            StartTime = RecordHelper.ReadString(stream);
            PeriodTime = RecordHelper.ReadInt(stream);
            RepeatNum = RecordHelper.ReadInt(stream);
            MainBuildingLvLimitMin = RecordHelper.ReadInt(stream);
            MainBuildingLvLimitMax = RecordHelper.ReadInt(stream);
            // One length variable serves all four arrays. It is reassigned from the stream right
            // before each array is allocated.
            short length;
            length = RecordHelper.ReadShort(stream);
            // A count of 0 yields an empty array rather than null, so a later Serialize of it
            // still works. A negative count makes the array creation throw OverflowException.
            Targets = new int[length];
            for(int i = 0; i < length; ++i)
            {
                Targets[i] = RecordHelper.ReadInt(stream);
            }
            length = RecordHelper.ReadShort(stream);
            NextQuests = new long[length];
            for(int i = 0; i < length; ++i)
            {
                NextQuests[i] = RecordHelper.ReadLong(stream);
            }
            BonusGold = RecordHelper.ReadInt(stream);
            BonusEnergy = RecordHelper.ReadInt(stream);
            BonusCrystal = RecordHelper.ReadInt(stream);
            length = RecordHelper.ReadShort(stream);
            BonusSoldierTypes = new int[length];
            for(int i = 0; i < length; ++i)
            {
                BonusSoldierTypes[i] = RecordHelper.ReadInt(stream);
            }
            length = RecordHelper.ReadShort(stream);
            BonusSoldierNums = new int[length];
            for(int i = 0; i < length; ++i)
            {
                BonusSoldierNums[i] = RecordHelper.ReadInt(stream);
            }
            BonusItems = RecordHelper.ReadString(stream);
            TitleId = RecordHelper.ReadString(stream);
            DescriptionId = RecordHelper.ReadString(stream);
        }

    }
}
