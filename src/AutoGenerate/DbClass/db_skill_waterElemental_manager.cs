using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Collects db_skill_waterElemental rows via AddDbData; GetDataList returns that same list and
	/// GeDbByKey finds one by skill Level, not PetLevel.
	/// </summary>
	public class db_skill_waterElemental_manager : db_manager_base
	{
		private readonly List<db_skill_waterElemental> _db_skill_waterElementalList = new List<db_skill_waterElemental>();
		public override void AddDbData(db_base data)
		{
			_db_skill_waterElementalList.Add(data as db_skill_waterElemental);
		}
		public List<db_skill_waterElemental> GetDataList()
        {
            return _db_skill_waterElementalList;
        }

        /// <summary>
        /// Level is matched with int.Equals(object), so the key must be a boxed int; e.g. key 1
        /// returns the first Level 1 row, a missing Level null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_waterElemental db in _db_skill_waterElementalList)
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
