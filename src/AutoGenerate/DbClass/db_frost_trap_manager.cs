/*
 * Keeps frost trap rows in a list and finds one by Level with a front-to-back scan.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_frost_trap_manager : db_manager_base
    {
	    private readonly List<db_frost_trap> _db_frost_trapList = new List<db_frost_trap>();

	    public db_frost_trap_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_frost_trapList.Add(data as db_frost_trap);
        }

	    public List<db_frost_trap> GetDataList()
	    {
		    // Hands back the live list; adding to or clearing it changes what GeDbByKey searches.
		    return _db_frost_trapList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_frost_trap db in _db_frost_trapList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
