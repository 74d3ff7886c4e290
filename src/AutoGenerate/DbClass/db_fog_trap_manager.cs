/*
 * Stores fog trap rows, one per added record, and returns the first whose Level equals the key.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_fog_trap_manager : db_manager_base
    {
	    private readonly List<db_fog_trap> _db_fog_trapList = new List<db_fog_trap>();

	    public db_fog_trap_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_fog_trapList.Add(data as db_fog_trap);
        }

	    public List<db_fog_trap> GetDataList()
	    {
		    return _db_fog_trapList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_fog_trap db in _db_fog_trapList)
            {
	            // Only a boxed int key can match; any other key type, or a level with no row,
	            // yields null.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
