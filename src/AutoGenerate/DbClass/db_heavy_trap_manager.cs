/*
 * Collects heavy trap rows and finds one by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_heavy_trap_manager : db_manager_base
    {
	    private readonly List<db_heavy_trap> _db_heavy_trapList = new List<db_heavy_trap>();

	    public db_heavy_trap_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_heavy_trapList.Add(data as db_heavy_trap);
        }

	    public List<db_heavy_trap> GetDataList()
	    {
		    return _db_heavy_trapList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_heavy_trap db in _db_heavy_trapList)
            {
	            // Rows are checked in the order they were added, so with duplicate Levels the
	            // earlier row shadows the later one; a missing level returns null.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
