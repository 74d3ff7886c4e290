/*
 * Converts db_spell_cast rows held by db_manager into SpellCastPropertyList, finds entries by
 * Level, and writes or reads the list as a 16-bit count plus each entry's own bytes. After
 * DeSerialize the list comes from the stream while db_manager keeps whatever FillDbData put in it,
 * so a later WriteProperties replaces the loaded list.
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
    public class SpellCastPropertyData : DataBase
    {      
        public db_spell_cast_manager db_manager = new db_spell_cast_manager();      
        public List<SpellCastProperty> SpellCastPropertyList = new List<SpellCastProperty>();

        public SpellCastPropertyData()
        {
        }
        public SpellCastPropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // The typed loop variable casts each db_base to db_spell_cast, throwing
            // InvalidCastException for any other type.
            foreach (db_spell_cast dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Clearing first stops a repeat call from doubling the entries.
            SpellCastPropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                SpellCastProperty tmpData = new SpellCastProperty();
                tmpData.FillByDb(dbData);
                SpellCastPropertyList.Add(tmpData);
            }           
        }

        public SpellCastProperty GetPropertyByKeyName(int key)
        {
            var property = SpellCastPropertyList.Find((tmp) =>
            {
                // First match by Level wins; no match returns the default value.
                return tmp.Level == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)SpellCastPropertyList.Count);
            foreach (SpellCastProperty sub in SpellCastPropertyList)
            {
                // Each entry writes its own fields; DeSerialize must create and read entries in
                // this same sequence.
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            SpellCastPropertyList = new List<SpellCastProperty>();
            for (int i = 0; i < count; ++i)
            {
                SpellCastProperty sub = new SpellCastProperty();
                sub.DeSerialize(stream);
                SpellCastPropertyList.Add(sub);
            }            
        }       

    }
}
