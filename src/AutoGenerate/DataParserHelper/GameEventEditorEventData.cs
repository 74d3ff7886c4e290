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
    public class GameEventEditorEventData : DataBase
    {
        #region 数据库管理器
        public db_Event_manager db_manager = new db_Event_manager();
        #endregion

        #region 属性数据
        public List<GameEventEditorEvent> GameEventEditorEventList = new List<GameEventEditorEvent>();
        #endregion

        #region 基础
        public GameEventEditorEventData() : base()
        {
        }

        public GameEventEditorEventData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // Each row is cast to db_Event, so a row of another type throws InvalidCastException.
            foreach (db_Event data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Clearing first lets this run again without duplicating rows.
            GameEventEditorEventList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new GameEventEditorEvent();
                perfab.FillByDb(db);
                GameEventEditorEventList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public GameEventEditorEvent GetPropertyByKeyName(int key)
        {
            // Returns the first record for the key, so with duplicate keys the earlier row wins. With no match, Find returns the default value.
            var item = GameEventEditorEventList.Find(tmp => tmp.EventID == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            // The count is written as a 16-bit value, so at most 32767 rows round-trip. The
            // records follow in list order.
            RecordHelper.WriteShort(stream, (short)GameEventEditorEventList.Count);
            foreach (var data in GameEventEditorEventList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int listLen = RecordHelper.ReadShort(stream);
            // This assigns a new list, so references to the previous list keep the old rows.
            GameEventEditorEventList = new List<GameEventEditorEvent>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new GameEventEditorEvent();
                data.DeSerialize(stream);
                GameEventEditorEventList.Add(data);
            }
        }
        #endregion
    }
}
