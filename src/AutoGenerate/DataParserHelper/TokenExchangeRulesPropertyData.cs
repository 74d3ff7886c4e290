/*
 * Holds token exchange rules built from db_TokenExchange rows, keyed by an
 * AutoGenerate.Type.TokenExchangeType value. FillDbData stores raw rows in db_manager,
 * WriteProperties turns each row into a TokenExchangeRulesProperty, and GetPropertyByKeyName picks
 * one by exchange type. Serialize and DeSerialize carry only the built list, in the order it
 * holds.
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
    public class TokenExchangeRulesPropertyData : DataBase
    {
        #region 数据库管理器
        /// <summary>
        /// This is the source of rows for WriteProperties; nothing else in this class reads it, and
        /// DeSerialize does not fill it.
        /// </summary>
        public db_TokenExchange_manager db_manager = new db_TokenExchange_manager();
        #endregion

        #region 属性数据
        public List<TokenExchangeRulesProperty> TokenExchangeRulesPropertyList = new List<TokenExchangeRulesProperty>();
        #endregion

        #region 基础
        public TokenExchangeRulesPropertyData() : base()
        {
        }

        public TokenExchangeRulesPropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            foreach (db_TokenExchange data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Clearing makes the list reflect only what db_manager currently returns.
            TokenExchangeRulesPropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new TokenExchangeRulesProperty();
                perfab.FillByDb(db);
                TokenExchangeRulesPropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public TokenExchangeRulesProperty GetPropertyByKeyName(AutoGenerate.Type.TokenExchangeType key)
        {
            // Compares the enum key against each entry's TokenExchangeType. The first entry of
            // that type is returned, or the default value if the type is absent.
            var item = TokenExchangeRulesPropertyList.Find(tmp => tmp.TokenExchangeType == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)TokenExchangeRulesPropertyList.Count);
            foreach (var data in TokenExchangeRulesPropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            // This must mirror Serialize: one short count, then that many entries read in the same
            // order they were written.
            int listLen = RecordHelper.ReadShort(stream);
            TokenExchangeRulesPropertyList = new List<TokenExchangeRulesProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new TokenExchangeRulesProperty();
                data.DeSerialize(stream);
                TokenExchangeRulesPropertyList.Add(data);
            }
        }
        #endregion
    }
}
