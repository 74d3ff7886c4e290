/*
 * Stores db_map_center rows in insertion order and looks one up by its Level, null when absent.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_map_center_manager : db_manager_base
	{
		private readonly List<db_map_center> _db_map_centerList = new List<db_map_center>();
		public override void AddDbData(db_base data)
		{
			_db_map_centerList.Add(data as db_map_center);
		}
		public List<db_map_center> GetDataList()
        {
            return _db_map_centerList;
        }

        /// <summary>
        /// With rows for Levels 1, 2, 2 added in that order, key 2 returns the first Level 2 row;
        /// key 4 returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_map_center db in _db_map_centerList)
			{
                if (db.Level.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
