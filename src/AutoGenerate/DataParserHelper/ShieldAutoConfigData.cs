/*
 * Fills db_manager with db_auto_shield rows, rebuilds ShieldAutoConfigList from them, finds
 * configs by DamagePercent, and saves or loads the list as a count-prefixed binary block. Control
 * runs FillDbData to db_manager, WriteProperties to the list, then Serialize to the stream, with
 * DeSerialize refilling only the list.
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
    public class ShieldAutoConfigData : DataBase
    {      
        public db_auto_shield_manager db_manager = new db_auto_shield_manager();      
        public List<ShieldAutoConfig> ShieldAutoConfigList = new List<ShieldAutoConfig>();

        public ShieldAutoConfigData()
        {
        }
        public ShieldAutoConfigData(DataManager manager)
            : base(manager)
        {
        }

        public override void FillDbData(List<db_base> dbs)
        {
            // Each db_base is cast to db_auto_shield by the loop, throwing InvalidCastException on
            // any other type.
            foreach (db_auto_shield dbClass in dbs)
            {                                         
                db_manager.AddDbData(dbClass);                                         
            }
        }

        public override void WriteProperties()
        {
            ShieldAutoConfigList.Clear();
            var dbDataList = db_manager.GetDataList();
            foreach (var dbData in dbDataList)
            {
                ShieldAutoConfig tmpData = new ShieldAutoConfig();
                tmpData.FillByDb(dbData);
                ShieldAutoConfigList.Add(tmpData);
            }           
        }

        /// <summary>
        /// The float key is compared with ==, so only an exactly equal value matches: a value that
        /// differs from the stored one only by rounding is not found, and NaN never matches; with
        /// no match the default value is returned.
        /// </summary>
        public ShieldAutoConfig GetPropertyByKeyName(float key)
        {
            var property = ShieldAutoConfigList.Find((tmp) =>
            {
                return tmp.DamagePercent == key;
            });
            return property;
        }
        public override void Serialize(MemoryStream stream)
        {            
            // The short count limits the list to 32767 configs before the written value wraps
            // negative.
            RecordHelper.WriteShort(stream, (short)ShieldAutoConfigList.Count);
            foreach (ShieldAutoConfig sub in ShieldAutoConfigList)
            {
                sub.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int count = (int)RecordHelper.ReadShort(stream);
            ShieldAutoConfigList = new List<ShieldAutoConfig>();
            for (int i = 0; i < count; ++i)
            {
                ShieldAutoConfig sub = new ShieldAutoConfig();
                sub.DeSerialize(stream);
                ShieldAutoConfigList.Add(sub);
            }            
        }       

    }
}
