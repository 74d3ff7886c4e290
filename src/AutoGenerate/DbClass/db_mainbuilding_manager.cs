/*
 * Stores db_mainbuilding rows as added and finds one by Level; callers editing the list from
 * GetDataList change what later lookups see.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_mainbuilding_manager : db_manager_base
	{
		private readonly List<db_mainbuilding> _db_mainbuildingList = new List<db_mainbuilding>();
		/// <summary>
		/// The as cast adds null, not an exception, when a record of another type arrives.
		/// </summary>
		public override void AddDbData(db_base data)
		{
			_db_mainbuildingList.Add(data as db_mainbuilding);
		}
		public List<db_mainbuilding> GetDataList()
        {
            return _db_mainbuildingList;
        }

        /// <summary>
        /// The first row whose Level equals a boxed int key wins; later duplicates are never
        /// returned, and no match yields null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_mainbuilding db in _db_mainbuildingList)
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
