using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Keeps db_skill_teleport rows in load order; AddDbData appends, GetDataList returns the live
	/// list and GeDbByKey finds one by Level.
	/// </summary>
	public class db_skill_teleport_manager : db_manager_base
	{
		private readonly List<db_skill_teleport> _db_skill_teleportList = new List<db_skill_teleport>();
		public override void AddDbData(db_base data)
		{
			_db_skill_teleportList.Add(data as db_skill_teleport);
		}
		public List<db_skill_teleport> GetDataList()
        {
            return _db_skill_teleportList;
        }

        /// <summary>
        /// int.Equals(object) matches only a boxed int, so key 2 finds the first Level 2 row, while
        /// 2L or a missing Level returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_teleport db in _db_skill_teleportList)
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
