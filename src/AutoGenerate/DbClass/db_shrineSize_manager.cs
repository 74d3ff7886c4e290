using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Holds db_shrineSize rows in load order; GetDataList returns that same list, so edits to it
	/// change later lookups.
	/// </summary>
	public class db_shrineSize_manager : db_manager_base
	{
		private readonly List<db_shrineSize> _db_shrineSizeList = new List<db_shrineSize>();
		public override void AddDbData(db_base data)
		{
			_db_shrineSizeList.Add(data as db_shrineSize);
		}
		public List<db_shrineSize> GetDataList()
        {
            return _db_shrineSizeList;
        }

        /// <summary>
        /// int.Equals(object) needs a boxed int key; the earliest matching Level wins and no match
        /// returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_shrineSize db in _db_shrineSizeList)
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
