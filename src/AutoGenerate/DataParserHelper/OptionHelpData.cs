/*
 * Holds OptionHelp records built from help rows, found by their id field, and written to or read
 * from a stream. Rows enter db_manager through FillDbData, WriteProperties copies them into the
 * list, and Serialize writes a short count then each record.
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
    public class OptionHelpData : DataBase
    {
        public help_manager db_manager = new help_manager();
        public List<OptionHelp> OptionHelpList = new List<OptionHelp>();
        public OptionHelpData() { }
        public OptionHelpData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // Every element is cast to help by the foreach, and any other type throws.
            foreach (help tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Resets the list so repeated calls do not duplicate entries.
            OptionHelpList.Clear();
            List<help> dblist = db_manager.GetDataList();
            foreach (help tempdb in dblist)
            {
                OptionHelp temp = new OptionHelp();
                temp.FillByDb(tempdb);
                OptionHelpList.Add(temp);
            }
        }

        public OptionHelp GetPropertyByKeyName(int key)
        {
            // Matches on the lowercase id field, giving the first hit or the default value.
            OptionHelp temp = OptionHelpList.Find(tmp => tmp.id == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // A count above 32767 does not fit in the short it is cast to.
            RecordHelper.WriteShort(stream, (short)OptionHelpList.Count);
            foreach (OptionHelp temp in OptionHelpList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            // Must read in the same order Serialize writes: the count first, then each record.
            int count = RecordHelper.ReadShort(stream);
            OptionHelpList = new List<OptionHelp>();
            for (int i = 0; i < count; i++)
            {
                OptionHelp temp = new OptionHelp();
                temp.DeSerialize(stream);
                OptionHelpList.Add(temp);
            }
        }
    }
}
