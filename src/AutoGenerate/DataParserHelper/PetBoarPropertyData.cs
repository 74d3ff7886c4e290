/*
 * Produces PetBoarProperty records from db_pet_boar rows and retrieves them by Level. FillDbData
 * fills db_manager, and WriteProperties turns its rows into the list. Serialize then writes a
 * short count and each record, while DeSerialize rebuilds the list from those bytes alone.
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
    public class PetBoarPropertyData : DataBase
    {
        public db_pet_boar_manager db_manager = new db_pet_boar_manager();
        public List<PetBoarProperty> PetBoarPropertyList = new List<PetBoarProperty>();
        public PetBoarPropertyData() { }
        public PetBoarPropertyData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The foreach casts every element to db_pet_boar, so other row types throw.
            foreach (db_pet_boar tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Cleared first so the list is rebuilt rather than extended.
            PetBoarPropertyList.Clear();
            List<db_pet_boar> dblist = db_manager.GetDataList();
            foreach (db_pet_boar tempdb in dblist)
            {
                PetBoarProperty temp = new PetBoarProperty();
                temp.FillByDb(tempdb);
                PetBoarPropertyList.Add(temp);
            }
        }

        public PetBoarProperty GetPropertyByKeyName(int key)
        {
            // Linear lookup by Level; it returns the first record found, or the default value.
            PetBoarProperty temp = PetBoarPropertyList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // Because the count is cast to short, the list must stay at 32767 entries or fewer.
            RecordHelper.WriteShort(stream, (short)PetBoarPropertyList.Count);
            foreach (PetBoarProperty temp in PetBoarPropertyList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            int count = RecordHelper.ReadShort(stream);
            // Replaces the list instead of clearing it, so existing references still see the old
            // records.
            PetBoarPropertyList = new List<PetBoarProperty>();
            for (int i = 0; i < count; i++)
            {
                PetBoarProperty temp = new PetBoarProperty();
                temp.DeSerialize(stream);
                PetBoarPropertyList.Add(temp);
            }
        }
    }
}
