using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Keeps every db_research_centerSize row as added; GetDataList exposes the backing list and
	/// GeDbByKey picks one row by Level.
	/// </summary>
	public class db_research_centerSize_manager : db_manager_base
	{
		private readonly List<db_research_centerSize> _db_research_centerSizeList = new List<db_research_centerSize>();
		public override void AddDbData(db_base data)
		{
			_db_research_centerSizeList.Add(data as db_research_centerSize);
		}
		public List<db_research_centerSize> GetDataList()
        {
            return _db_research_centerSizeList;
        }

        /// <summary>
        /// Level is compared with int.Equals(object), so only a boxed int key counts; key 1 gives
        /// the first Level 1 row, an unknown Level gives null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_research_centerSize db in _db_research_centerSizeList)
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
