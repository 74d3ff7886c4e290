/*
 * Keeps db_skill_blizzard rows as added and finds one by Level; GetDataList returns the shared
 * backing list, not a copy.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_blizzard_manager : db_manager_base
	{
		private readonly List<db_skill_blizzard> _db_skill_blizzardList = new List<db_skill_blizzard>();
		public override void AddDbData(db_base data)
		{
			_db_skill_blizzardList.Add(data as db_skill_blizzard);
		}
		public List<db_skill_blizzard> GetDataList()
        {
            return _db_skill_blizzardList;
        }

        /// <summary>
        /// Only a boxed int key can equal Level through int.Equals(object); with rows for Levels 1,
        /// 2, 3, key 3 returns the third, key 4 null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_blizzard db in _db_skill_blizzardList)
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
