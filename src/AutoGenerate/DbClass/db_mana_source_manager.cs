/*
 * Keeps db_mana_source rows in the order added and looks one up by Level, returning null when
 * nothing matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_mana_source_manager : db_manager_base
	{
		private readonly List<db_mana_source> _db_mana_sourceList = new List<db_mana_source>();
		public override void AddDbData(db_base data)
		{
			_db_mana_sourceList.Add(data as db_mana_source);
		}
		public List<db_mana_source> GetDataList()
        {
            return _db_mana_sourceList;
        }

        /// <summary>
        /// Duplicated Levels resolve to the earliest added row; a key that is not a boxed int, such
        /// as a short, never matches.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_mana_source db in _db_mana_sourceList)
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
