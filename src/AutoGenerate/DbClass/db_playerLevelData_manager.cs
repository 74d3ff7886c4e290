using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Accumulates db_playerLevelData rows through AddDbData and lets callers read them all or
	/// fetch one by Level.
	/// </summary>
	public class db_playerLevelData_manager : db_manager_base
	{
		private readonly List<db_playerLevelData> _db_playerLevelDataList = new List<db_playerLevelData>();
		public override void AddDbData(db_base data)
		{
			_db_playerLevelDataList.Add(data as db_playerLevelData);
		}
		public List<db_playerLevelData> GetDataList()
        {
            return _db_playerLevelDataList;
        }

        /// <summary>
        /// int.Equals(object) matches only a boxed int key; the earliest row with that Level is
        /// returned, and null when none matches.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_playerLevelData db in _db_playerLevelDataList)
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
