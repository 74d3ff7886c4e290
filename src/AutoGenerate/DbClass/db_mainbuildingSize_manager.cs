/*
 * Keeps every loaded db_mainbuildingSize row in load order; AddDbData appends, and GetDataList
 * returns the same live list, not a copy.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_mainbuildingSize_manager : db_manager_base
	{
		private readonly List<db_mainbuildingSize> _db_mainbuildingSizeList = new List<db_mainbuildingSize>();
		public override void AddDbData(db_base data)
		{
			_db_mainbuildingSizeList.Add(data as db_mainbuildingSize);
		}
		public List<db_mainbuildingSize> GetDataList()
        {
            return _db_mainbuildingSizeList;
        }

        /// <summary>
        /// Scans in load order; int.Equals(object) matches only a boxed int, so key 3 finds Level 3
        /// but 3L or "3" never match, giving null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_mainbuildingSize db in _db_mainbuildingSizeList)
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
