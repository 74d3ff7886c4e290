using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Collects db_mana_sourceSize rows through AddDbData and serves them either as the shared list
	/// or one at a time by Level.
	/// </summary>
	public class db_mana_sourceSize_manager : db_manager_base
	{
		private readonly List<db_mana_sourceSize> _db_mana_sourceSizeList = new List<db_mana_sourceSize>();
		public override void AddDbData(db_base data)
		{
			_db_mana_sourceSizeList.Add(data as db_mana_sourceSize);
		}
		public List<db_mana_sourceSize> GetDataList()
        {
            return _db_mana_sourceSizeList;
        }

        /// <summary>
        /// Linear search; key must be a boxed int, since int.Equals(object) rejects other numeric
        /// types, e.g. a long 2 never matches Level 2.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_mana_sourceSize db in _db_mana_sourceSizeList)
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
