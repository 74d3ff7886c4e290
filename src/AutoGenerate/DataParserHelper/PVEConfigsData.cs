/*
 * Keeps PVEConfigs records built from db_pve_info rows and indexed by LevelID. FillDbData feeds
 * rows into db_manager, and WriteProperties converts them into the list. Serialize writes the list
 * as a short count followed by each record, and DeSerialize reverses that without using
 * db_manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Data;

namespace AutoGenerate.DataParserHelper
{
    [Serializable]
    public class PVEConfigsData : DataBase
    {
        public db_pve_info_manager db_manager = new db_pve_info_manager();
        public List<PVEConfigs> PVEConfigsList = new List<PVEConfigs>();
        public PVEConfigsData() { }
        public PVEConfigsData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The foreach casts every entry to db_pve_info, so the input list must contain only
            // that type.
            foreach (db_pve_info tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Clears the list so it reflects only the rows db_manager returns now.
            PVEConfigsList.Clear();
            List<db_pve_info> dblist = db_manager.GetDataList();
            foreach (db_pve_info tempdb in dblist)
            {
                PVEConfigs temp = new PVEConfigs();
                temp.FillByDb(tempdb);
                PVEConfigsList.Add(temp);
            }
        }

        public PVEConfigs GetPropertyByKeyName(int key)
        {
            // Scans linearly by LevelID, returning the first match or the default value when
            // nothing matches.
            PVEConfigs temp = PVEConfigsList.Find(tmp => tmp.LevelID == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)PVEConfigsList.Count);
            foreach (PVEConfigs temp in PVEConfigsList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            int count = RecordHelper.ReadShort(stream);
            // Assigns a fresh list rather than clearing, leaving any earlier reference to the old
            // list unchanged.
            PVEConfigsList = new List<PVEConfigs>();
            for (int i = 0; i < count; i++)
            {
                PVEConfigs temp = new PVEConfigs();
                temp.DeSerialize(stream);
                PVEConfigsList.Add(temp);
            }
        }
    }
}
