/*
 * Gathers db_shrineSize rows into db_manager, rebuilds ShrineSizePropertyList from them, answers
 * lookups by Level, and moves the list through a MemoryStream. FillDbData and WriteProperties form
 * the load path from rows, while Serialize and DeSerialize form the save and restore path that
 * works on the list alone.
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
    public class ShrineSizePropertyData : DataBase
    {      
        public db_shrineSize_manager db_manager = new db_shrineSize_manager();      
        public List<ShrineSizeProperty> ShrineSizePropertyList = new List<ShrineSizeProperty>();

        public ShrineSizePropertyData()
        {
        }
        public ShrineSizePropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // Every element must be a db_shrineSize; the foreach cast throws InvalidCastException
            // otherwise, leaving earlier rows already added.
            foreach (db_shrineSize dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            ShrineSizePropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                ShrineSizeProperty tmpData = new ShrineSizeProperty();
                // Each new object is populated from exactly one row, so the list ends with one
                // entry per row GetDataList returns.
                tmpData.FillByDb(dbData);
                ShrineSizePropertyList.Add(tmpData);
            }           
        }

        public ShrineSizeProperty GetPropertyByKeyName(int key)
        {
            // Linear search: cost grows with list length, and a missing Level returns the default
            // value, null for a class.
            var property = ShrineSizePropertyList.Find((tmp) =>
            {
                return tmp.Level == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)ShrineSizePropertyList.Count);
            foreach (ShrineSizeProperty sub in ShrineSizePropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            // A new list is created rather than cleared, so earlier references keep the pre-load
            // entries.
            ShrineSizePropertyList = new List<ShrineSizeProperty>();
            for (int i = 0; i < count; ++i)
            {
                ShrineSizeProperty sub = new ShrineSizeProperty();
                sub.DeSerialize(stream);
                ShrineSizePropertyList.Add(sub);
            }            
        }       

    }
}
