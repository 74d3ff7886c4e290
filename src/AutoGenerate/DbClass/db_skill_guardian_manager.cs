/*
 * Keeps db_skill_guardian rows in load order; GetDataList returns that list itself and GeDbByKey
 * selects one by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_guardian_manager : db_manager_base
	{
		private readonly List<db_skill_guardian> _db_skill_guardianList = new List<db_skill_guardian>();
		public override void AddDbData(db_base data)
		{
			_db_skill_guardianList.Add(data as db_skill_guardian);
		}
		public List<db_skill_guardian> GetDataList()
        {
            return _db_skill_guardianList;
        }

        /// <summary>
        /// Matches with int.Equals(object), so the key must be a boxed int; with Levels 1 and 2
        /// loaded, key 2 returns the second row.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_guardian db in _db_skill_guardianList)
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
