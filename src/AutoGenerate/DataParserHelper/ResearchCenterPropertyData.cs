/*
 * Gathers db_research_center rows into db_manager, rebuilds ResearchCenterPropertyList from what
 * db_manager returns, finds entries by Level, and copies the list to and from a MemoryStream.
 * FillDbData writes only to db_manager and WriteProperties reads from it, while DeSerialize
 * refills only the list and leaves db_manager untouched.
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
    public class ResearchCenterPropertyData : DataBase
    {      
        public db_research_center_manager db_manager = new db_research_center_manager();      
        public List<ResearchCenterProperty> ResearchCenterPropertyList = new List<ResearchCenterProperty>();

        public ResearchCenterPropertyData()
        {
        }
        public ResearchCenterPropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // The typed foreach casts every db_base, so one element of another type throws
            // InvalidCastException after the earlier rows were already added.
            foreach (db_research_center dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Clearing first means each call rebuilds the list from scratch in GetDataList order
            // instead of appending duplicates.
            ResearchCenterPropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                ResearchCenterProperty tmpData = new ResearchCenterProperty();
                tmpData.FillByDb(dbData);
                ResearchCenterPropertyList.Add(tmpData);
            }           
        }

        public ResearchCenterProperty GetPropertyByKeyName(int key)
        {
            // Linear scan that returns the first entry whose Level equals key, or the default
            // value (null for a class) when nothing matches.
            var property = ResearchCenterPropertyList.Find((tmp) =>
            {
                return tmp.Level == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            // Count is stored as a 16-bit short, so lists above 32767 entries wrap in the default
            // unchecked context; 40000 would be written as -25536.
            RecordHelper.WriteShort(stream, (short)ResearchCenterPropertyList.Count);
            foreach (ResearchCenterProperty sub in ResearchCenterPropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            ResearchCenterPropertyList = new List<ResearchCenterProperty>();
            for (int i = 0; i < count; ++i)
            {
                ResearchCenterProperty sub = new ResearchCenterProperty();
                sub.DeSerialize(stream);
                ResearchCenterPropertyList.Add(sub);
            }            
        }       

    }
}
