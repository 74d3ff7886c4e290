/*
 * Builds ResearchCenterSizePropertyList out of the db_research_centerSize rows held in db_manager,
 * answers lookups by Level, and saves or restores that list as binary data. Rows enter through
 * FillDbData, become property objects in WriteProperties, and leave as bytes in Serialize;
 * DeSerialize reverses only that last step.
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
    public class ResearchCenterSizePropertyData : DataBase
    {      
        public db_research_centerSize_manager db_manager = new db_research_centerSize_manager();      
        public List<ResearchCenterSizeProperty> ResearchCenterSizePropertyList = new List<ResearchCenterSizeProperty>();

        public ResearchCenterSizePropertyData()
        {
        }
        public ResearchCenterSizePropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // Each element is cast to db_research_centerSize by the foreach; a null element passes
            // the cast and is handed to AddDbData as null.
            foreach (db_research_centerSize dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            ResearchCenterSizePropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                ResearchCenterSizeProperty tmpData = new ResearchCenterSizeProperty();
                // FillByDb runs on a fresh object per row, so no two list entries share an
                // instance.
                tmpData.FillByDb(dbData);
                ResearchCenterSizePropertyList.Add(tmpData);
            }           
        }

        public ResearchCenterSizeProperty GetPropertyByKeyName(int key)
        {
            // When several entries share a Level, only the first in list order is returned; a
            // missing Level gives the type's default value.
            var property = ResearchCenterSizePropertyList.Find((tmp) =>
            {
                return tmp.Level == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)ResearchCenterSizePropertyList.Count);
            foreach (ResearchCenterSizeProperty sub in ResearchCenterSizePropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // Reads must mirror Serialize exactly: the 16-bit count first, then that many records,
            // each consuming its own bytes from the stream's current position.
            int count = (int)RecordHelper.ReadShort(stream);
            ResearchCenterSizePropertyList = new List<ResearchCenterSizeProperty>();
            for (int i = 0; i < count; ++i)
            {
                ResearchCenterSizeProperty sub = new ResearchCenterSizeProperty();
                sub.DeSerialize(stream);
                ResearchCenterSizePropertyList.Add(sub);
            }            
        }       

    }
}
