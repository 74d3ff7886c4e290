/*
 * Converts db_obstacle_defines rows into ObstacleDefines records keyed by an ObstacleType enum
 * value, and stores the list as a short count plus per-record data. db_manager gathers rows in
 * FillDbData, and WriteProperties turns them into the list. Serialize and DeSerialize then move
 * the list to and from a stream.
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
    public class ObstacleDefinesData : DataBase
    {
        public db_obstacle_defines_manager db_manager = new db_obstacle_defines_manager();
        public List<ObstacleDefines> ObstacleDefinesList = new List<ObstacleDefines>();
        public ObstacleDefinesData() { }
        public ObstacleDefinesData(DataManager manager)
            : base(manager)
        {

        }
        public override void FillDbData(List<db_base> dbs)
        {
            // The typed foreach casts each element, so the caller must pass only
            // db_obstacle_defines rows.
            foreach (db_obstacle_defines tempdb in dbs)
            {
                db_manager.AddDbData(tempdb);
            }
        }
        public override void WriteProperties()
        {
            // The list is emptied before rebuilding, so its contents always mirror db_manager's
            // current rows.
            ObstacleDefinesList.Clear();
            List<db_obstacle_defines> dblist = db_manager.GetDataList();
            foreach (db_obstacle_defines tempdb in dblist)
            {
                ObstacleDefines temp = new ObstacleDefines();
                temp.FillByDb(tempdb);
                ObstacleDefinesList.Add(temp);
            }
        }

        public ObstacleDefines GetPropertyByKeyName(AutoGenerate.Type.ObstacleType key)
        {
            // Compares enum values with ==, scanning linearly, and returns the first hit or the
            // default value.
            ObstacleDefines temp = ObstacleDefinesList.Find(tmp => tmp.ObstacleType == key);
            return temp;
        }




        public override void Serialize(MemoryStream stream)
        {
            RecordHelper.WriteShort(stream, (short)ObstacleDefinesList.Count);
            foreach (ObstacleDefines temp in ObstacleDefinesList)
            {
                temp.Serialize(stream);
            }
        }
        public override void DeSerialize(MemoryStream stream)
        {
            // Reads as many records as the count says, each one consuming its own bytes in the
            // order Serialize wrote them.
            int count = RecordHelper.ReadShort(stream);
            ObstacleDefinesList = new List<ObstacleDefines>();
            for (int i = 0; i < count; i++)
            {
                ObstacleDefines temp = new ObstacleDefines();
                temp.DeSerialize(stream);
                ObstacleDefinesList.Add(temp);
            }
        }
    }
}
