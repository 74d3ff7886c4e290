/*
 * Loads db_spell_castSize rows into db_manager, rebuilds SpellCastSizePropertyList from them,
 * looks entries up by Level, and saves or restores the list through a MemoryStream. Serialization
 * covers only the list, written as a short count followed by each entry in list order, and read
 * back in that same order.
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
    public class SpellCastSizePropertyData : DataBase
    {      
        public db_spell_castSize_manager db_manager = new db_spell_castSize_manager();      
        public List<SpellCastSizeProperty> SpellCastSizePropertyList = new List<SpellCastSizeProperty>();

        public SpellCastSizePropertyData()
        {
        }
        public SpellCastSizePropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // A null element passes the foreach cast and reaches AddDbData as null; an element of
            // another type throws InvalidCastException.
            foreach (db_spell_castSize dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Clearing first makes the list mirror db_manager's current contents rather than
            // accumulating across calls.
            SpellCastSizePropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                SpellCastSizeProperty tmpData = new SpellCastSizeProperty();
                tmpData.FillByDb(dbData);
                SpellCastSizePropertyList.Add(tmpData);
            }           
        }

        public SpellCastSizeProperty GetPropertyByKeyName(int key)
        {
            var property = SpellCastSizePropertyList.Find((tmp) =>
            {
                // Returns the earliest entry whose Level equals key; when none does, the result is
                // the default value, null for a class.
                return tmp.Level == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)SpellCastSizePropertyList.Count);
            foreach (SpellCastSizeProperty sub in SpellCastSizePropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // A negative count, such as the wrapped short a list over 32767 entries would produce,
            // makes the loop run zero times and leaves the list empty.
            int count = (int)RecordHelper.ReadShort(stream);
            SpellCastSizePropertyList = new List<SpellCastSizeProperty>();
            for (int i = 0; i < count; ++i)
            {
                SpellCastSizeProperty sub = new SpellCastSizeProperty();
                sub.DeSerialize(stream);
                SpellCastSizePropertyList.Add(sub);
            }            
        }       

    }
}
