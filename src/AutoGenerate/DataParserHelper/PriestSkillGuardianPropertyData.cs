/*
 * Builds PriestSkillGuardianProperty records from db_skill_guardian rows and finds them by Level.
 * FillDbData adds rows to db_manager, WriteProperties converts them into the list, and Serialize
 * writes the list as a short count plus each record's bytes. DeSerialize refills the list from a
 * stream without involving db_manager, so the two paths share only the list.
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
    public class PriestSkillGuardianPropertyData : DataBase
    {
        public db_skill_guardian_manager db_manager = new db_skill_guardian_manager();
        public List<PriestSkillGuardianProperty> PriestSkillGuardianPropertyList = new List<PriestSkillGuardianProperty>();
        public PriestSkillGuardianPropertyData() { }
        public PriestSkillGuardianPropertyData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The typed foreach casts each element, so a non-db_skill_guardian entry throws
            // partway through the loop.
            foreach (db_skill_guardian tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Cleared first so repeated calls rebuild the list instead of appending duplicates.
            PriestSkillGuardianPropertyList.Clear();
            List<db_skill_guardian> dblist = db_manager.GetDataList();
            foreach (db_skill_guardian tempdb in dblist)
            {
                PriestSkillGuardianProperty temp = new PriestSkillGuardianProperty();
                temp.FillByDb(tempdb);
                PriestSkillGuardianPropertyList.Add(temp);
            }
        }

        public PriestSkillGuardianProperty GetPropertyByKeyName(int key)
        {
            // Linear search giving the first record whose Level equals key, or the default value
            // when none match.
            PriestSkillGuardianProperty temp = PriestSkillGuardianPropertyList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // Casting the count to short means only lists of up to 32767 records read back
            // correctly.
            RecordHelper.WriteShort(stream, (short)PriestSkillGuardianPropertyList.Count);
            foreach (PriestSkillGuardianProperty temp in PriestSkillGuardianPropertyList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            int count = RecordHelper.ReadShort(stream);
            // Assigns a new list rather than clearing, so any reference taken earlier keeps the
            // old records.
            PriestSkillGuardianPropertyList = new List<PriestSkillGuardianProperty>();
            for (int i = 0; i < count; i++)
            {
                PriestSkillGuardianProperty temp = new PriestSkillGuardianProperty();
                temp.DeSerialize(stream);
                PriestSkillGuardianPropertyList.Add(temp);
            }
        }
    }
}
