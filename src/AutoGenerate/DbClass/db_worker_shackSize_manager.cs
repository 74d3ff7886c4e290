/*
 * Keeps db_worker_shackSize rows in the order they are added. AddDbData appends each row,
 * GetDataList returns that same list, and GeDbByKey scans it from the start.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_worker_shackSize_manager : db_manager_base
	{
		private readonly List<db_worker_shackSize> _db_worker_shackSizeList = new List<db_worker_shackSize>();
		public override void AddDbData(db_base data)
        {
            _db_worker_shackSizeList.Add(data as db_worker_shackSize);
        }
		
		public List<db_worker_shackSize> GetDataList()
		{
			return _db_worker_shackSizeList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _db_worker_shackSizeList)
            {
                // Level.Equals(key) is true only when key is a boxed int of equal value. The first
                // matching row wins, and no match gives null.
                if (temp.Level.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
