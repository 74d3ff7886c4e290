/*
 * Stores db_skill_frost rows as they are added and retrieves one by Level, or null if absent.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_frost_manager : db_manager_base
	{
		private readonly List<db_skill_frost> _db_skill_frostList = new List<db_skill_frost>();
		public override void AddDbData(db_base data)
		{
			_db_skill_frostList.Add(data as db_skill_frost);
		}
		public List<db_skill_frost> GetDataList()
        {
            return _db_skill_frostList;
        }

        /// <summary>
        /// The earliest row whose Level equals the boxed int key is returned, so a later duplicate
        /// Level stays unreachable here.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_frost db in _db_skill_frostList)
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
