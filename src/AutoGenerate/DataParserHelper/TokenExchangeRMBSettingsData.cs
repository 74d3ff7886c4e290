/*
 * Converts db_TokenExchangeRMB rows into TokenExchangeRMBSettings entries and stores them for
 * lookup by ID and for binary save and load. Rows collect in db_manager through FillDbData, and
 * WriteProperties then rebuilds TokenExchangeRMBSettingsList from them. The stream layout is a
 * short entry count followed by each entry's own serialized form.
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
    public class TokenExchangeRMBSettingsData : DataBase
    {
        #region 数据库管理器
        public db_TokenExchangeRMB_manager db_manager = new db_TokenExchangeRMB_manager();
        #endregion

        #region 属性数据
        public List<TokenExchangeRMBSettings> TokenExchangeRMBSettingsList = new List<TokenExchangeRMBSettings>();
        #endregion

        #region 基础
        public TokenExchangeRMBSettingsData() : base()
        {
        }

        public TokenExchangeRMBSettingsData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // The cast happens per element, so a list holding rows of a different db_base type
            // fails at the first mismatch with InvalidCastException.
            foreach (db_TokenExchangeRMB data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Without this clear, a second call would append a second copy of every row.
            TokenExchangeRMBSettingsList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new TokenExchangeRMBSettings();
                perfab.FillByDb(db);
                TokenExchangeRMBSettingsList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public TokenExchangeRMBSettings GetPropertyByKeyName(int key)
        {
            // Matches on ID rather than Level; with duplicate IDs the earliest entry wins, and a
            // missing ID yields the default value.
            var item = TokenExchangeRMBSettingsList.Find(tmp => tmp.ID == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)TokenExchangeRMBSettingsList.Count);
            foreach (var data in TokenExchangeRMBSettingsList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // A stored count of zero, or a negative short, leaves the loop unrun and the list
            // empty.
            int listLen = RecordHelper.ReadShort(stream);
            TokenExchangeRMBSettingsList = new List<TokenExchangeRMBSettings>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new TokenExchangeRMBSettings();
                data.DeSerialize(stream);
                TokenExchangeRMBSettingsList.Add(data);
            }
        }
        #endregion
    }
}
