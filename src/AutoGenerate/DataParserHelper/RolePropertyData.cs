/*
 * Turns db_RoleProperty rows into RoleProperty objects, offers lookup by Id, and writes or reads
 * the resulting list as a count-prefixed binary block. FillDbData loads db_manager,
 * WriteProperties rebuilds RolePropertyList from it, and Serialize or DeSerialize move that list
 * through a MemoryStream.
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
    public class RolePropertyData : DataBase
    {      
        public db_RoleProperty_manager db_manager = new db_RoleProperty_manager();      
        public List<RoleProperty> RolePropertyList = new List<RoleProperty>();

        public RolePropertyData()
        {
        }
        public RolePropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // An element of any other db_base subtype makes the foreach cast throw
            // InvalidCastException, stopping the loop midway.
            foreach (db_RoleProperty dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Without this clear, a second call would keep the old entries and add a second copy
            // of each row.
            RolePropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                RoleProperty tmpData = new RoleProperty();
                tmpData.FillByDb(dbData);
                RolePropertyList.Add(tmpData);
            }           
        }

        public RoleProperty GetPropertyByKeyName(int key)
        {
            // Each lookup walks the list from the start, so its cost grows with the row count; an
            // absent Id yields the default value, null for a class.
            var property = RolePropertyList.Find((tmp) =>
            {
                return tmp.Id == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)RolePropertyList.Count);
            foreach (RoleProperty sub in RolePropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            // A fresh list is assigned instead of clearing, so code still holding the old list
            // reference keeps seeing the previous entries.
            RolePropertyList = new List<RoleProperty>();
            for (int i = 0; i < count; ++i)
            {
                RoleProperty sub = new RoleProperty();
                sub.DeSerialize(stream);
                RolePropertyList.Add(sub);
            }            
        }       

    }
}
