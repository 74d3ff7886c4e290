/*
 * Holds PlayerLevelInfo records derived from db_playerLevelData rows and keyed by Level.
 * FillDbData loads rows into db_manager, WriteProperties converts them into the list, and
 * Serialize writes a short count followed by each record. DeSerialize restores the list from a
 * stream.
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
    public class PlayerLevelInfoData : DataBase
    {
        public db_playerLevelData_manager db_manager = new db_playerLevelData_manager();
        public List<PlayerLevelInfo> PlayerLevelInfoList = new List<PlayerLevelInfo>();
        public PlayerLevelInfoData() { }
        public PlayerLevelInfoData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The typed foreach casts each element, so every entry must be a db_playerLevelData.
            foreach (db_playerLevelData tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // Clearing first makes the list a fresh copy of db_manager's current rows.
            PlayerLevelInfoList.Clear();
            List<db_playerLevelData> dblist = db_manager.GetDataList();
            foreach (db_playerLevelData tempdb in dblist)
            {
                PlayerLevelInfo temp = new PlayerLevelInfo();
                temp.FillByDb(tempdb);
                PlayerLevelInfoList.Add(temp);
            }
        }

        public PlayerLevelInfo GetPropertyByKeyName(int key)
        {
            // Scans linearly for the first matching Level, returning the default value if the key
            // is absent.
            PlayerLevelInfo temp = PlayerLevelInfoList.Find(tmp => tmp.Level == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            // A list larger than 32767 entries does not fit in this short count.
            RecordHelper.WriteShort(stream, (short)PlayerLevelInfoList.Count);
            foreach (PlayerLevelInfo temp in PlayerLevelInfoList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            int count = RecordHelper.ReadShort(stream);
            // A new list is assigned, so earlier references to the old one keep the previous
            // contents.
            PlayerLevelInfoList = new List<PlayerLevelInfo>();
            for (int i = 0; i < count; i++)
            {
                PlayerLevelInfo temp = new PlayerLevelInfo();
                temp.DeSerialize(stream);
                PlayerLevelInfoList.Add(temp);
            }
        }
    }
}
