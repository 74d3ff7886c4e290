/*
 * Stores db_skill_warp rows as added and resolves a Level to its row, null when none matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_warp_manager : db_manager_base
	{
		private readonly List<db_skill_warp> _db_skill_warpList = new List<db_skill_warp>();
		public override void AddDbData(db_base data)
		{
			_db_skill_warpList.Add(data as db_skill_warp);
		}
		public List<db_skill_warp> GetDataList()
        {
            return _db_skill_warpList;
        }

        /// <summary>
        /// Duplicate Levels resolve to the earliest row; a non-int key never equals an int Level
        /// here.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_warp db in _db_skill_warpList)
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
