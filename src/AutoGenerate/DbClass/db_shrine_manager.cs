/*
 * Stores db_shrine rows via AddDbData and resolves one by Level, null when absent.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_shrine_manager : db_manager_base
	{
		private readonly List<db_shrine> _db_shrineList = new List<db_shrine>();
		public override void AddDbData(db_base data)
		{
			_db_shrineList.Add(data as db_shrine);
		}
		public List<db_shrine> GetDataList()
        {
            return _db_shrineList;
        }

        /// <summary>
        /// Key 2 as an int returns the first Level 2 row; a long 2 or a missing Level falls through
        /// to null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_shrine db in _db_shrineList)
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
