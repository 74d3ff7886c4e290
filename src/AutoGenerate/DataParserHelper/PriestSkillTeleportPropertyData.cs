/*
 * Turns db_skill_teleport rows into PriestSkillTeleportProperty records looked up by Level, and
 * moves them to and from a stream. The expected order is FillDbData to fill db_manager,
 * WriteProperties to build the list, then Serialize. DeSerialize reads the short count and each
 * record back into a fresh list, leaving db_manager as it was.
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
    public class PriestSkillTeleportPropertyData : DataBase
    {
        public db_skill_teleport_manager db_manager = new db_skill_teleport_manager();
        public List<PriestSkillTeleportProperty> PriestSkillTeleportPropertyList = new List<PriestSkillTeleportProperty>();
        public PriestSkillTeleportPropertyData() { }
        public PriestSkillTeleportPropertyData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The foreach casts each element to db_skill_teleport, and any other row type throws
            // InvalidCastException.
            foreach (db_skill_teleport tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Clearing first keeps the list an exact copy of db_manager's current rows.
            PriestSkillTeleportPropertyList.Clear();
            List<db_skill_teleport> dblist = db_manager.GetDataList();
            foreach (db_skill_teleport tempdb in dblist)
            {
                PriestSkillTeleportProperty temp = new PriestSkillTeleportProperty();
                temp.FillByDb(tempdb);
                PriestSkillTeleportPropertyList.Add(temp);
            }
        }

        public PriestSkillTeleportProperty GetPropertyByKeyName(int key)
        {
            // Scans linearly and returns the first record with a matching Level, or the default
            // value if there is none.
            PriestSkillTeleportProperty temp = PriestSkillTeleportPropertyList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // The short cast caps the round trip at 32767 records.
            RecordHelper.WriteShort(stream, (short)PriestSkillTeleportPropertyList.Count);
            foreach (PriestSkillTeleportProperty temp in PriestSkillTeleportPropertyList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            // The count read here sets how many records follow, so the stream must hold data
            // written by Serialize.
            int count = RecordHelper.ReadShort(stream);
            PriestSkillTeleportPropertyList = new List<PriestSkillTeleportProperty>();
            for (int i = 0; i < count; i++)
            {
                PriestSkillTeleportProperty temp = new PriestSkillTeleportProperty();
                temp.DeSerialize(stream);
                PriestSkillTeleportPropertyList.Add(temp);
            }
        }
    }
}
