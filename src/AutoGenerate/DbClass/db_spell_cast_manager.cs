/*
 * Holds db_spell_cast rows added through AddDbData and resolves one by Level; GetDataList exposes
 * the live list.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_spell_cast_manager : db_manager_base
	{
		private readonly List<db_spell_cast> _db_spell_castList = new List<db_spell_cast>();
		public override void AddDbData(db_base data)
		{
			_db_spell_castList.Add(data as db_spell_cast);
		}
		public List<db_spell_cast> GetDataList()
        {
            return _db_spell_castList;
        }

        /// <summary>
        /// Scans in load order for a Level equal to a boxed int key; the first hit wins and no hit
        /// returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_spell_cast db in _db_spell_castList)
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
