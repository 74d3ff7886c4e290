/*
 * Reads db_shop_shield rows into db_manager, turns them into ShieldShopConfigList, serves lookups
 * by ID, and writes or reads the list as binary data. The list is the only field that Serialize
 * and DeSerialize use; db_manager is written by FillDbData and read by WriteProperties.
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
    public class ShieldShopConfigData : DataBase
    {      
        public db_shop_shield_manager db_manager = new db_shop_shield_manager();      
        public List<ShieldShopConfig> ShieldShopConfigList = new List<ShieldShopConfig>();

        public ShieldShopConfigData()
        {
        }
        public ShieldShopConfigData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            foreach (db_shop_shield dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            // Clearing before the loop means each call yields one entry per row that GetDataList
            // returns, with nothing left over from earlier calls.
            ShieldShopConfigList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                ShieldShopConfig tmpData = new ShieldShopConfig();
                tmpData.FillByDb(dbData);
                ShieldShopConfigList.Add(tmpData);
            }           
        }

        public ShieldShopConfig GetPropertyByKeyName(int key)
        {
            var property = ShieldShopConfigList.Find((tmp) =>
            {
                // Returns the first entry whose ID equals key, or the default value when the ID is
                // absent; duplicates after the first are not reachable here.
                return tmp.ID == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            RecordHelper.WriteShort(stream, (short)ShieldShopConfigList.Count);
            foreach (ShieldShopConfig sub in ShieldShopConfigList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // The count read here controls how many records are pulled; a mismatch with what
            // Serialize wrote would misalign every later read on the stream.
            int count = (int)RecordHelper.ReadShort(stream);
            ShieldShopConfigList = new List<ShieldShopConfig>();
            for (int i = 0; i < count; ++i)
            {
                ShieldShopConfig sub = new ShieldShopConfig();
                sub.DeSerialize(stream);
                ShieldShopConfigList.Add(sub);
            }            
        }       

    }
}
