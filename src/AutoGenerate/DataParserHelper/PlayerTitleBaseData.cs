/*
 * Converts db_title rows into PlayerTitleBase records that are looked up by Id. Rows collect in
 * db_manager through FillDbData, and WriteProperties rebuilds the list from them. Serialize writes
 * a short count and then each record, and DeSerialize reads them back into a new list.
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
    public class PlayerTitleBaseData : DataBase
    {
        public db_title_manager db_manager = new db_title_manager();
        public List<PlayerTitleBase> PlayerTitleBaseList = new List<PlayerTitleBase>();
        public PlayerTitleBaseData() { }
        public PlayerTitleBaseData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The foreach casts each entry to db_title, and any other type throws
            // InvalidCastException.
            foreach (db_title tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Reset so that each call reproduces db_manager's rows exactly once.
            PlayerTitleBaseList.Clear();
            List<db_title> dblist = db_manager.GetDataList();
            foreach (db_title tempdb in dblist)
            {
                PlayerTitleBase temp = new PlayerTitleBase();
                temp.FillByDb(tempdb);
                PlayerTitleBaseList.Add(temp);
            }
        }

        public PlayerTitleBase GetPropertyByKeyName(int key)
        {
            // Returns the first record with a matching Id, or the default value; later records
            // with the same Id are never reached.
            PlayerTitleBase temp = PlayerTitleBaseList.Find(tmp => tmp.Id == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // The count is narrowed to short, limiting the list to 32767 records.
            RecordHelper.WriteShort(stream, (short)PlayerTitleBaseList.Count);
            foreach (PlayerTitleBase temp in PlayerTitleBaseList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            // Reads the count first and then each record, matching the order Serialize uses.
            int count = RecordHelper.ReadShort(stream);
            PlayerTitleBaseList = new List<PlayerTitleBase>();
            for (int i = 0; i < count; i++)
            {
                PlayerTitleBase temp = new PlayerTitleBase();
                temp.DeSerialize(stream);
                PlayerTitleBaseList.Add(temp);
            }
        }
    }
}
