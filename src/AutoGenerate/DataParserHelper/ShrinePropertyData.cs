/*
 * Holds db_shrine rows in db_manager, derives ShrinePropertyList from them, finds entries by
 * Level, and encodes that list as a short count followed by each entry. WriteProperties discards
 * the previous list and rebuilds it from db_manager; DeSerialize likewise replaces the list from a
 * stream without touching db_manager.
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
    public class ShrinePropertyData : DataBase
    {      
        public db_shrine_manager db_manager = new db_shrine_manager();      
        public List<ShrineProperty> ShrinePropertyList = new List<ShrineProperty>();

        public ShrinePropertyData()
        {
        }
        public ShrinePropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // The foreach casts each element to db_shrine; a null element passes through to
            // AddDbData, while another type throws InvalidCastException.
            foreach (db_shrine dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            ShrinePropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                ShrineProperty tmpData = new ShrineProperty();
                tmpData.FillByDb(dbData);
                ShrinePropertyList.Add(tmpData);
            }           
        }

        public ShrineProperty GetPropertyByKeyName(int key)
        {
            var property = ShrinePropertyList.Find((tmp) =>
            {
                // A Level absent from the list yields the default value; with repeated Levels only
                // the earliest entry is returned.
                return tmp.Level == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            // Lists longer than 32767 entries do not fit the short count; in the default unchecked
            // context 33000 becomes -32536.
            RecordHelper.WriteShort(stream, (short)ShrinePropertyList.Count);
            foreach (ShrineProperty sub in ShrinePropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            ShrinePropertyList = new List<ShrineProperty>();
            for (int i = 0; i < count; ++i)
            {
                ShrineProperty sub = new ShrineProperty();
                sub.DeSerialize(stream);
                ShrinePropertyList.Add(sub);
            }            
        }       

    }
}
