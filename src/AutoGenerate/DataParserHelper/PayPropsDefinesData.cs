/*
 * Maps db_payProps_defines rows to PayPropsDefines records, each found by a PayPropsType enum key.
 * Rows accumulate in db_manager through FillDbData, and WriteProperties rebuilds the list from
 * them. Serialize writes the list as a short count plus each record's bytes, and DeSerialize reads
 * that layout back.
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
    public class PayPropsDefinesData : DataBase
    {
        public db_payProps_defines_manager db_manager = new db_payProps_defines_manager();
        public List<PayPropsDefines> PayPropsDefinesList = new List<PayPropsDefines>();
        public PayPropsDefinesData() { }
        public PayPropsDefinesData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The typed foreach casts each element to db_payProps_defines, so a wrong type throws
            // InvalidCastException.
            foreach (db_payProps_defines tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Emptying the list first keeps repeated calls from appending the same records again.
            PayPropsDefinesList.Clear();
            List<db_payProps_defines> dblist = db_manager.GetDataList();
            foreach (db_payProps_defines tempdb in dblist)
            {
                PayPropsDefines temp = new PayPropsDefines();
                temp.FillByDb(tempdb);
                PayPropsDefinesList.Add(temp);
            }
        }

        public PayPropsDefines GetPropertyByKeyName(AutoGenerate.Type.PayPropsType key)
        {
            // Returns the first record whose enum matches, or the default value; a later duplicate
            // is never reached.
            PayPropsDefines temp = PayPropsDefinesList.Find(tmp => tmp.PayPropsType == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // The (short) cast limits the round trip to 32767 records.
            RecordHelper.WriteShort(stream, (short)PayPropsDefinesList.Count);
            foreach (PayPropsDefines temp in PayPropsDefinesList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            // The count read here decides how many records are read next, so the stream must be
            // positioned at a list written by Serialize.
            int count = RecordHelper.ReadShort(stream);
            PayPropsDefinesList = new List<PayPropsDefines>();
            for (int i = 0; i < count; i++)
            {
                PayPropsDefines temp = new PayPropsDefines();
                temp.DeSerialize(stream);
                PayPropsDefinesList.Add(temp);
            }
        }
    }
}
