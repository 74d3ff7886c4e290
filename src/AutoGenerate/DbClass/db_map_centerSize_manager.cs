using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Gathers db_map_centerSize rows via AddDbData; GetDataList returns that same list and
	/// GeDbByKey searches it by Level.
	/// </summary>
	public class db_map_centerSize_manager : db_manager_base
	{
		private readonly List<db_map_centerSize> _db_map_centerSizeList = new List<db_map_centerSize>();
		public override void AddDbData(db_base data)
		{
			_db_map_centerSizeList.Add(data as db_map_centerSize);
		}
		public List<db_map_centerSize> GetDataList()
        {
            return _db_map_centerSizeList;
        }

        /// <summary>
        /// Only a boxed int key can match, because int.Equals(object) checks the argument's type
        /// first; otherwise the loop ends and null returns.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_map_centerSize db in _db_map_centerSizeList)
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
