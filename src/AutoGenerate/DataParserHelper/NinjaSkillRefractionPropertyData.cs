/*
 * Turns db_skill_refraction rows into NinjaSkillRefractionProperty records and stores them as
 * bytes. FillDbData loads rows into db_manager, WriteProperties rebuilds the list from those rows,
 * and Serialize writes the list out. DeSerialize refills the list from a stream and leaves
 * db_manager untouched.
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
    public class NinjaSkillRefractionPropertyData : DataBase
    {
        public db_skill_refraction_manager db_manager = new db_skill_refraction_manager();
        public List<NinjaSkillRefractionProperty> NinjaSkillRefractionPropertyList = new List<NinjaSkillRefractionProperty>();
        public NinjaSkillRefractionPropertyData() { }
        public NinjaSkillRefractionPropertyData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The typed foreach casts each element, so an entry that is not a db_skill_refraction
            // throws InvalidCastException. Rows before it will already have been added.
            foreach (db_skill_refraction tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Clearing first means a repeated call rebuilds the list instead of appending copies.
            NinjaSkillRefractionPropertyList.Clear();
            List<db_skill_refraction> dblist = db_manager.GetDataList();
            foreach (db_skill_refraction tempdb in dblist)
            {
                NinjaSkillRefractionProperty temp = new NinjaSkillRefractionProperty();
                temp.FillByDb(tempdb);
                NinjaSkillRefractionPropertyList.Add(temp);
            }
        }

        public NinjaSkillRefractionProperty GetPropertyByKeyName(int key)
        {
            // Linear search that returns the first record whose Level equals key, or the default
            // value if none does. When two records share a level, only the earlier one is ever
            // returned.
            NinjaSkillRefractionProperty temp = NinjaSkillRefractionPropertyList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // The count is cast to short, so up to 32767 records survive the round trip through
            // DeSerialize.
            RecordHelper.WriteShort(stream, (short)NinjaSkillRefractionPropertyList.Count);
            foreach (NinjaSkillRefractionProperty temp in NinjaSkillRefractionPropertyList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            int count = RecordHelper.ReadShort(stream);
            NinjaSkillRefractionPropertyList = new List<NinjaSkillRefractionProperty>();
            for (int i = 0; i < count; i++)
            {
                NinjaSkillRefractionProperty temp = new NinjaSkillRefractionProperty();
                temp.DeSerialize(stream);
                NinjaSkillRefractionPropertyList.Add(temp);
            }
        }
    }
}
