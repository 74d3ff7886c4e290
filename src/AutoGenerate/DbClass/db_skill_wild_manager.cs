/*
 * Keeps db_skill_wild rows in insertion order and looks one up by Level, returning null when none
 * matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_wild_manager : db_manager_base
	{
		private readonly List<db_skill_wild> _db_skill_wildList = new List<db_skill_wild>();
		public override void AddDbData(db_base data)
		{
			_db_skill_wildList.Add(data as db_skill_wild);
		}
		public List<db_skill_wild> GetDataList()
        {
            return _db_skill_wildList;
        }

        /// <summary>
        /// The first row whose Level equals the boxed int key is returned; keys of other types,
        /// even with equal values, never match.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_wild db in _db_skill_wildList)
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
