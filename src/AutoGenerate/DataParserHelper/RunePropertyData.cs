/*
 * Builds RunePropertyList from the rune_property rows stored in db_manager, finds entries by Id,
 * and streams the list to and from binary form. FillDbData feeds db_manager, WriteProperties turns
 * its contents into RuneProperty objects, and the serialization pair handles only the list.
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
    public class RunePropertyData : DataBase
    {      
        public rune_property_manager db_manager = new rune_property_manager();      
        public List<RuneProperty> RunePropertyList = new List<RuneProperty>();

        public RunePropertyData()
        {
        }
        public RunePropertyData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // Each db_base is cast to rune_property by the foreach, so callers must pass rows of
            // that type only or an InvalidCastException stops the loop.
            foreach (rune_property dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            RunePropertyList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                RuneProperty tmpData = new RuneProperty();
                // FillByDb populates a freshly created object from one row before it joins the
                // list.
                tmpData.FillByDb(dbData);
                RunePropertyList.Add(tmpData);
            }           
        }

        public RuneProperty GetPropertyByKeyName(int key)
        {
            // Linear first-match search by Id; no match returns the default value, null for a
            // class.
            var property = RunePropertyList.Find((tmp) =>
            {
                return tmp.Id == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            // The written count and record bytes must be read back in this same order by
            // DeSerialize.
            RecordHelper.WriteShort(stream, (short)RunePropertyList.Count);
            foreach (RuneProperty sub in RunePropertyList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            RunePropertyList = new List<RuneProperty>();
            for (int i = 0; i < count; ++i)
            {
                RuneProperty sub = new RuneProperty();
                sub.DeSerialize(stream);
                RunePropertyList.Add(sub);
            }            
        }       

    }
}
