/*
 * Builds NinjaSkillWarpProperty records from db_skill_warp rows held in db_manager, finds them by
 * Level, and reads or writes the list as a short count followed by each record. The call order is
 * FillDbData, then WriteProperties, then Serialize. The list is the only state that DeSerialize
 * refills.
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
    public class NinjaSkillWarpPropertyData : DataBase
    {
        public db_skill_warp_manager db_manager = new db_skill_warp_manager();
        public List<NinjaSkillWarpProperty> NinjaSkillWarpPropertyList = new List<NinjaSkillWarpProperty>();
        public NinjaSkillWarpPropertyData() { }
        public NinjaSkillWarpPropertyData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // Each element is cast to db_skill_warp by the typed foreach, and a mismatched entry
            // throws.
            foreach (db_skill_warp tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Without this Clear, every extra call would append a duplicate of each row.
            NinjaSkillWarpPropertyList.Clear();
            List<db_skill_warp> dblist = db_manager.GetDataList();
            foreach (db_skill_warp tempdb in dblist)
            {
                NinjaSkillWarpProperty temp = new NinjaSkillWarpProperty();
                temp.FillByDb(tempdb);
                NinjaSkillWarpPropertyList.Add(temp);
            }
        }

        public NinjaSkillWarpProperty GetPropertyByKeyName(int key)
        {
            // Returns the first match in list order, or the default value when no Level equals
            // key.
            NinjaSkillWarpProperty temp = NinjaSkillWarpPropertyList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)NinjaSkillWarpPropertyList.Count);
            foreach (NinjaSkillWarpProperty temp in NinjaSkillWarpPropertyList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            int count = RecordHelper.ReadShort(stream);
            // A new list replaces the old one, so a reference taken earlier keeps the previous
            // records.
            NinjaSkillWarpPropertyList = new List<NinjaSkillWarpProperty>();
            for (int i = 0; i < count; i++)
            {
                NinjaSkillWarpProperty temp = new NinjaSkillWarpProperty();
                temp.DeSerialize(stream);
                NinjaSkillWarpPropertyList.Add(temp);
            }
        }
    }
}
