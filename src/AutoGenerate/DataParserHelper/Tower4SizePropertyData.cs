/*
 * Builds Tower4SizeProperty records from db_tower4Size rows and writes them to, or reads them
 * from, a binary stream. FillDbData stores rows in db_manager, WriteProperties creates one record
 * per stored row, and Serialize writes a count followed by the records, so this order yields the
 * saved list. DeSerialize reads that count and the records back, replacing the list without
 * db_manager.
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
    public class Tower4SizePropertyData : DataBase
    {
        #region 数据库管理器
        public db_tower4Size_manager db_manager = new db_tower4Size_manager();
        #endregion

        #region 属性数据
        public List<Tower4SizeProperty> Tower4SizePropertyList = new List<Tower4SizeProperty>();
        #endregion

        #region 基础
        public Tower4SizePropertyData() : base()
        {
        }

        public Tower4SizePropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // Each row is cast to db_tower4Size, so a row of another type throws InvalidCastException.
            foreach (db_tower4Size data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Starting from an empty list keeps a second call from duplicating records.
            Tower4SizePropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new Tower4SizeProperty();
                perfab.FillByDb(db);
                Tower4SizePropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public Tower4SizeProperty GetPropertyByKeyName(int key)
        {
            // Level is the key here. The first record with that Level is returned, or the default
            // value when none has it.
            var item = Tower4SizePropertyList.Find(tmp => tmp.Level == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            // DeSerialize reads this short first to know how many records follow.
            RecordHelper.WriteShort(stream, (short)Tower4SizePropertyList.Count);
            foreach (var data in Tower4SizePropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int listLen = RecordHelper.ReadShort(stream);
            // Assigning a new list means holders of the old list still see the old records.
            Tower4SizePropertyList = new List<Tower4SizeProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new Tower4SizeProperty();
                data.DeSerialize(stream);
                Tower4SizePropertyList.Add(data);
            }
        }
        #endregion
    }
}
