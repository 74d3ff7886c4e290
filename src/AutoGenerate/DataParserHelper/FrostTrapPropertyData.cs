/*
 * Holds frost trap settings as a list of records looked up by level. Raw db_frost_trap rows go
 * into db_manager through FillDbData, and WriteProperties converts every stored row into a
 * FrostTrapProperty in the order db_manager returns them. GetPropertyByKeyName searches that list
 * for a level. Serialize writes the list as a 16-bit count plus each record, and DeSerialize reads
 * the same layout back into a new list. Rows must be filled before WriteProperties for the list to
 * hold anything.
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
    public class FrostTrapPropertyData : DataBase
    {
        #region 数据库管理器
        public db_frost_trap_manager db_manager = new db_frost_trap_manager();
        #endregion

        #region 属性数据
        public List<FrostTrapProperty> FrostTrapPropertyList = new List<FrostTrapProperty>();
        #endregion

        #region 基础
        public FrostTrapPropertyData() : base()
        {
        }

        public FrostTrapPropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // Each row is cast to db_frost_trap, so a row of another type throws InvalidCastException.
            foreach (db_frost_trap data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Clearing first makes a rebuild replace the records instead of appending a duplicate
            // set.
            FrostTrapPropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new FrostTrapProperty();
                perfab.FillByDb(db);
                FrostTrapPropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public FrostTrapProperty GetPropertyByKeyName(int key)
        {
            // Matches on Level; with two rows of the same level the earlier one is returned, and
            // with none the result is the default value.
            var item = FrostTrapPropertyList.Find(tmp => tmp.Level == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            // Casting the count to short means more than 32767 records would not round-trip; each
            // record then writes itself in list order.
            RecordHelper.WriteShort(stream, (short)FrostTrapPropertyList.Count);
            foreach (var data in FrostTrapPropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int listLen = RecordHelper.ReadShort(stream);
            // The previous list object is dropped rather than cleared, so any outside reference to
            // it still holds the old records.
            FrostTrapPropertyList = new List<FrostTrapProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new FrostTrapProperty();
                data.DeSerialize(stream);
                FrostTrapPropertyList.Add(data);
            }
        }
        #endregion
    }
}
