/*
 * Converts db_tower3Size rows into Tower3SizeProperty entries indexed by Level and stores them as
 * a counted list in a MemoryStream. FillDbData fills db_manager and WriteProperties builds the
 * entries from it. Serialize writes the count then each entry, which DeSerialize reads back in the
 * same order.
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
    public class Tower3SizePropertyData : DataBase
    {
        #region 数据库管理器
        public db_tower3Size_manager db_manager = new db_tower3Size_manager();
        #endregion

        #region 属性数据
        public List<Tower3SizeProperty> Tower3SizePropertyList = new List<Tower3SizeProperty>();
        #endregion

        #region 基础
        public Tower3SizePropertyData() : base()
        {
        }

        public Tower3SizePropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // The cast runs per element; a row of another type throws once reached, leaving
            // earlier rows already in db_manager.
            foreach (db_tower3Size data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // The list is cleared so the result holds exactly one entry per row now in db_manager.
            Tower3SizePropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new Tower3SizeProperty();
                perfab.FillByDb(db);
                Tower3SizePropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public Tower3SizeProperty GetPropertyByKeyName(int key)
        {
            // Returns the first Level match, or the default value when the list is empty or lacks
            // that Level.
            var item = Tower3SizePropertyList.Find(tmp => tmp.Level == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)Tower3SizePropertyList.Count);
            foreach (var data in Tower3SizePropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // A count of zero yields an empty list and no further reads from the stream.
            int listLen = RecordHelper.ReadShort(stream);
            Tower3SizePropertyList = new List<Tower3SizeProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new Tower3SizeProperty();
                data.DeSerialize(stream);
                Tower3SizePropertyList.Add(data);
            }
        }
        #endregion
    }
}
