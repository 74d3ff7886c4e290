/*
 * Loads rune_hero_slot_unlock rows into db_manager, converts them into RuneHeroSlotUnlockList,
 * finds entries by HeroRuneSlotId, and serializes the list as a short count followed by each
 * entry's own bytes. Within this class the list is the only state serialization touches;
 * db_manager is filled by FillDbData and read by WriteProperties.
 */
namespace AutoGenerate.DataParserHelper
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    using AutoGenerate.Data;
    using AutoGenerate.DbClass;
    [Serializable]
    public class RuneHeroSlotUnlockData : DataBase
    {      
        public rune_hero_slot_unlock_manager db_manager = new rune_hero_slot_unlock_manager();      
        public List<RuneHeroSlotUnlock> RuneHeroSlotUnlockList = new List<RuneHeroSlotUnlock>();

        public RuneHeroSlotUnlockData()
        {
        }
        public RuneHeroSlotUnlockData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            foreach (rune_hero_slot_unlock dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            RuneHeroSlotUnlockList.Clear();
            // The list follows whatever order GetDataList returns, and that order is what
            // Serialize later writes.
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                RuneHeroSlotUnlock tmpData = new RuneHeroSlotUnlock();
                tmpData.FillByDb(dbData);
                RuneHeroSlotUnlockList.Add(tmpData);
            }           
        }

        public RuneHeroSlotUnlock GetPropertyByKeyName(int key)
        {
            var property = RuneHeroSlotUnlockList.Find((tmp) =>
            {
                // Returns the first entry with a matching HeroRuneSlotId, or the default value
                // when none matches, so callers need a null check for a class type.
                return tmp.HeroRuneSlotId == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            // With 32767 as the ceiling of the short count, a list of 32768 entries would be
            // written as -32768 in the default unchecked context.
            RecordHelper.WriteShort(stream, (short)RuneHeroSlotUnlockList.Count);
            foreach (RuneHeroSlotUnlock sub in RuneHeroSlotUnlockList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            RuneHeroSlotUnlockList = new List<RuneHeroSlotUnlock>();
            for (int i = 0; i < count; ++i)
            {
                RuneHeroSlotUnlock sub = new RuneHeroSlotUnlock();
                sub.DeSerialize(stream);
                RuneHeroSlotUnlockList.Add(sub);
            }            
        }       

    }
}
