/*
 * Holds db_research_center rows and resolves a Level to its row; rows are kept in the order
 * AddDbData received them.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_research_center_manager : db_manager_base
	{
		private readonly List<db_research_center> _db_research_centerList = new List<db_research_center>();
		public override void AddDbData(db_base data)
		{
			_db_research_centerList.Add(data as db_research_center);
		}
		public List<db_research_center> GetDataList()
        {
            return _db_research_centerList;
        }

        /// <summary>
        /// Duplicated Levels return only the first added row; a long or string key never matches an
        /// int Level, so the result is null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_research_center db in _db_research_centerList)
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
