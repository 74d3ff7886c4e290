/*
 * Holds db_skill_energywave rows added through AddDbData; lookups by Level scan them in that
 * order, and GetDataList exposes the same list.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_energywave_manager : db_manager_base
	{
		private readonly List<db_skill_energywave> _db_skill_energywaveList = new List<db_skill_energywave>();
		public override void AddDbData(db_base data)
		{
			_db_skill_energywaveList.Add(data as db_skill_energywave);
		}
		public List<db_skill_energywave> GetDataList()
        {
            return _db_skill_energywaveList;
        }

        /// <summary>
        /// int.Equals(object) rejects non-int keys, so 1 finds Level 1 but 1.0 or "1" do not; the
        /// first match returns, otherwise null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_energywave db in _db_skill_energywaveList)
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
