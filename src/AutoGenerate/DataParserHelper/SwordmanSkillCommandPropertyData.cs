/*
 * Builds SwordmanSkillCommandProperty objects from db_skill_command rows and moves the built list
 * to and from a binary stream. Rows go in through FillDbData into db_manager. WriteProperties
 * turns those rows into the list, and GetPropertyByKeyName reads entries back by Level. Serialize
 * and DeSerialize handle only the list and never touch db_manager, so a loaded instance can answer
 * lookups without any rows.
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
    public class SwordmanSkillCommandPropertyData : DataBase
    {
        #region 数据库管理器
        public db_skill_command_manager db_manager = new db_skill_command_manager();
        #endregion

        #region 属性数据
        public List<SwordmanSkillCommandProperty> SwordmanSkillCommandPropertyList = new List<SwordmanSkillCommandProperty>();
        #endregion

        #region 基础
        public SwordmanSkillCommandPropertyData() : base()
        {
        }

        public SwordmanSkillCommandPropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            // Each element is cast to db_skill_command as it is read, so a row of another db_base
            // type throws InvalidCastException after the earlier rows have already been added.
            foreach (db_skill_command data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            // Clearing first lets WriteProperties be called again after more rows arrive without
            // doubling the list.
            SwordmanSkillCommandPropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new SwordmanSkillCommandProperty();
                perfab.FillByDb(db);
                SwordmanSkillCommandPropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public SwordmanSkillCommandProperty GetPropertyByKeyName(int key)
        {
            // Linear scan; if two entries share a Level, the first in list order is returned, and
            // the default value comes back when none matches.
            var item = SwordmanSkillCommandPropertyList.Find(tmp => tmp.Level == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)SwordmanSkillCommandPropertyList.Count);
            foreach (var data in SwordmanSkillCommandPropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int listLen = RecordHelper.ReadShort(stream);
            SwordmanSkillCommandPropertyList = new List<SwordmanSkillCommandProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new SwordmanSkillCommandProperty();
                data.DeSerialize(stream);
                SwordmanSkillCommandPropertyList.Add(data);
            }
        }
        #endregion
    }
}
