/*
 * Converts rune_store_item rows in db_manager into RuneStoreItemList, looks items up by
 * RuneStoreType, and writes or reads that list as a 16-bit count followed by each item's
 * serialized form. DeSerialize rebuilds only the list, so db_manager and the list can hold
 * different data after a load.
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
    public class RuneStoreItemData : DataBase
    {      
        public rune_store_item_manager db_manager = new rune_store_item_manager();      
        public List<RuneStoreItem> RuneStoreItemList = new List<RuneStoreItem>();

        public RuneStoreItemData()
        {
        }
        public RuneStoreItemData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // A foreach with a typed variable casts each element; any element not of type
            // rune_store_item throws InvalidCastException.
            foreach (rune_store_item dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Clearing first keeps the list from gaining a second copy of each row when this runs
            // more than once.
            RuneStoreItemList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                RuneStoreItem tmpData = new RuneStoreItem();
                tmpData.FillByDb(dbData);
                RuneStoreItemList.Add(tmpData);
            }           
        }

        public RuneStoreItem GetPropertyByKeyName(int key)
        {
            var property = RuneStoreItemList.Find((tmp) =>
            {
                // If several items share a RuneStoreType, only the first in list order is
                // returned; none matching gives the default value.
                return tmp.RuneStoreType == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)RuneStoreItemList.Count);
            foreach (RuneStoreItem sub in RuneStoreItemList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            // Assigning a new list drops the old instance, so any outside reference to it no
            // longer sees updates.
            RuneStoreItemList = new List<RuneStoreItem>();
            for (int i = 0; i < count; ++i)
            {
                RuneStoreItem sub = new RuneStoreItem();
                sub.DeSerialize(stream);
                RuneStoreItemList.Add(sub);
            }            
        }       

    }
}
