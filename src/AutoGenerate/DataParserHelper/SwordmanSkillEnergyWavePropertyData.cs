/*
 * Keeps the db_skill_energywave table both as rows in db_manager and as built
 * SwordmanSkillEnergyWaveProperty objects in a list. The expected order is FillDbData, then
 * WriteProperties, after which GetPropertyByKeyName can find an entry by its Level. Serialize
 * writes the list as a short count followed by each entry, and DeSerialize rebuilds a fresh list
 * from that layout.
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
    public class SwordmanSkillEnergyWavePropertyData : DataBase
    {
        #region 数据库管理器
        public db_skill_energywave_manager db_manager = new db_skill_energywave_manager();
        #endregion

        #region 属性数据
        /// <summary>
        /// WriteProperties clears and refills this list, but DeSerialize replaces it with a new
        /// instance, so outside references to the old list stop seeing updates after DeSerialize.
        /// </summary>
        public List<SwordmanSkillEnergyWaveProperty> SwordmanSkillEnergyWavePropertyList = new List<SwordmanSkillEnergyWaveProperty>();
        #endregion

        #region 基础
        public SwordmanSkillEnergyWavePropertyData() : base()
        {
        }

        public SwordmanSkillEnergyWavePropertyData(DataManager manager) : base(manager) { }

        /// <summary>
        /// 从数据库数据填充数据管理器
        /// </summary>
        /// <param name="dbs"></param>
        public override void FillDbData(List<db_base> dbs)
        {
            foreach (db_skill_energywave data in dbs)
            {
                db_manager.AddDbData(data);
            }
        }

        /// <summary>
        /// 根据数据库记录生成所有记录
        /// </summary>
        public override void WriteProperties()
        {
            SwordmanSkillEnergyWavePropertyList.Clear();
            var dataList = db_manager.GetDataList();
            foreach (var db in dataList)
            {
                var perfab = new SwordmanSkillEnergyWaveProperty();
                // FillByDb copies the row into the new entry, and the list keeps the order that
                // GetDataList returns.
                perfab.FillByDb(db);
                SwordmanSkillEnergyWavePropertyList.Add(perfab);
            }
        }
        #endregion

        #region 相关索引方法
        public SwordmanSkillEnergyWaveProperty GetPropertyByKeyName(int key)
        {
            var item = SwordmanSkillEnergyWavePropertyList.Find(tmp => tmp.Level == key);

            return item;

        }
        #endregion

        #region 序列化反序列化
        public override void Serialize(MemoryStream stream)
        {
            // The count goes first so the reader knows how many entries follow. Each entry's
            // Serialize must write exactly what its DeSerialize reads, or later entries are read
            // from the wrong offset.
            RecordHelper.WriteShort(stream, (short)SwordmanSkillEnergyWavePropertyList.Count);
            foreach (var data in SwordmanSkillEnergyWavePropertyList)
            {
                data.Serialize(stream);
            }
        }

        public override void DeSerialize(MemoryStream stream)
        {
            int listLen = RecordHelper.ReadShort(stream);
            SwordmanSkillEnergyWavePropertyList = new List<SwordmanSkillEnergyWaveProperty>();
            for (int i = 0; i < listLen; ++i)
            {
                var data = new SwordmanSkillEnergyWaveProperty();
                data.DeSerialize(stream);
                SwordmanSkillEnergyWavePropertyList.Add(data);
            }
        }
        #endregion
    }
}
