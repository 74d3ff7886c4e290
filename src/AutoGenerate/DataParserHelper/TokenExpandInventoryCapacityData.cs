/*
 * Loads db_TokenExpandInventory rows into db_manager, turns them into TokenExpandInventoryCapacity
 * entries, and looks those entries up by ID. WriteProperties must run after FillDbData for the
 * list to reflect the rows, while DeSerialize fills the list straight from a stream with no rows
 * involved. Serialize and DeSerialize share one layout: a short count, then each entry in list
 * order.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using AutoGenerate.DbClass;
using AutoGenerate.Data;

namespace AutoGenerate.DataParserHelper
{
    /// <summary>
    /// 数据管理器
    /// </summary>
    [System.Serializable]
    public class TokenExpandInventoryCapacityData : DataBase
    {
        #region 数据库管理器
        public db_TokenExpandInventory_manager db_manager = new db_TokenExpandInventory_manager();
        #endregion

        #region 属性数据
        /// <summary>
        /// Lookups and Serialize see only the entries here; rows in db_manager stay invisible to
        /// them until WriteProperties runs.
        /// </summary>
        public List<TokenExpandInventoryCapacity> TokenExpandInventoryCapacityList = new List<TokenExpandInventoryCapacity>();
        #endregion

        #region 基础
        public TokenExpandInventoryCapacityData() : base()
        {
        }

        public TokenExpandInventoryCapacityData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            foreach (db_TokenExpandInventory data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            TokenExpandInventoryCapacityList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                // One fresh entry is made for each row and filled by its own FillByDb.
                var perfab = new TokenExpandInventoryCapacity();
                perfab.FillByDb(db);
                TokenExpandInventoryCapacityList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public TokenExpandInventoryCapacity GetPropertyByKeyName(int key)
        {
            // Returns the first entry whose ID equals key, scanning the whole list; no match gives
            // the default value.
            var item = TokenExpandInventoryCapacityList.Find(tmp => tmp.ID == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)TokenExpandInventoryCapacityList.Count);
            foreach (var data in TokenExpandInventoryCapacityList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int listLen = RecordHelper.ReadShort(stream);
            // A new list is assigned rather than clearing the old one, so anything holding the
            // previous list keeps its old contents.
            TokenExpandInventoryCapacityList = new List<TokenExpandInventoryCapacity>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new TokenExpandInventoryCapacity();
                data.DeSerialize(stream);
                TokenExpandInventoryCapacityList.Add(data);
            }
        }
        #endregion
    }
}
