/*
 * Collects db_troop_bomb rows, converts them to TroopBombProperty records, and serializes the
 * records. WriteProperties depends on FillDbData having filled db_manager first, while
 * GetPropertyByKeyName, Serialize and DeSerialize read or replace only TroopBombPropertyList.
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
    public class TroopBombPropertyData : DataBase
    {
        #region 数据库管理器
        public db_troop_bomb_manager db_manager = new db_troop_bomb_manager();
        #endregion

        #region 属性数据
        public List<TroopBombProperty> TroopBombPropertyList = new List<TroopBombProperty>();
        #endregion

        #region 基础
        public TroopBombPropertyData() : base()
        {
        }

        public TroopBombPropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // Each row is cast to db_troop_bomb, so a row of another type throws InvalidCastException.
            foreach (db_troop_bomb data in dbs)
            {
                // db_manager keeps growing across calls since nothing here clears it.
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Emptying the list first means each rebuild reflects only the rows in db_manager now.
            TroopBombPropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new TroopBombProperty();
                perfab.FillByDb(db);
                TroopBombPropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public TroopBombProperty GetPropertyByKeyName(int key)
        {
            // Only the first entry with Level equal to key is found; with levels 4, 4, 5 a key of
            // 4 returns the first of the two.
            var item = TroopBombPropertyList.Find(tmp => tmp.Level == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            // Writes a 16-bit count first so DeSerialize knows how many records to read; the count
            // holds at most 32767.
            RecordHelper.WriteShort(stream, (short)TroopBombPropertyList.Count);
            foreach (var data in TroopBombPropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // Must mirror Serialize, with the count first and then the records in the same order;
            // a negative count gives an empty list.
            int listLen = RecordHelper.ReadShort(stream);
            TroopBombPropertyList = new List<TroopBombProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new TroopBombProperty();
                data.DeSerialize(stream);
                TroopBombPropertyList.Add(data);
            }
        }
        #endregion
    }
}
