/*
 * Builds PetWaterProperty records from db_pet_water rows and finds them by Level. The order of
 * calls is FillDbData into db_manager, WriteProperties to build the list, and Serialize to write a
 * short count plus each record. DeSerialize reads that same layout back into a fresh list.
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
    public class PetWaterPropertyData : DataBase
    {
        public db_pet_water_manager db_manager = new db_pet_water_manager();
        public List<PetWaterProperty> PetWaterPropertyList = new List<PetWaterProperty>();
        public PetWaterPropertyData() { }
        public PetWaterPropertyData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // Each element is cast to db_pet_water by the typed foreach, and a mismatch throws.
            foreach (db_pet_water tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Without this Clear, a second call would double every record.
            PetWaterPropertyList.Clear();
            List<db_pet_water> dblist = db_manager.GetDataList();
            foreach (db_pet_water tempdb in dblist)
            {
                PetWaterProperty temp = new PetWaterProperty();
                temp.FillByDb(tempdb);
                PetWaterPropertyList.Add(temp);
            }
        }

        public PetWaterProperty GetPropertyByKeyName(int key)
        {
            // Returns the first record whose Level equals key, or the default value when there is
            // no match.
            PetWaterProperty temp = PetWaterPropertyList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)PetWaterPropertyList.Count);
            foreach (PetWaterProperty temp in PetWaterPropertyList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            // Reads the count and then that many records, consuming the stream in the same order
            // Serialize wrote them.
            int count = RecordHelper.ReadShort(stream);
            PetWaterPropertyList = new List<PetWaterProperty>();
            for (int i = 0; i < count; i++)
            {
                PetWaterProperty temp = new PetWaterProperty();
                temp.DeSerialize(stream);
                PetWaterPropertyList.Add(temp);
            }
        }
    }
}
