/*
 * Stores hunter level rows and returns the first whose Level equals the key, or null.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_hunter_manager : db_manager_base
    {
	    private readonly List<db_hero_hunter> _db_hero_hunterList = new List<db_hero_hunter>();

	    public db_hero_hunter_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_hero_hunterList.Add(data as db_hero_hunter);
        }

	    public List<db_hero_hunter> GetDataList()
	    {
		    return _db_hero_hunterList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_hunter db in _db_hero_hunterList)
            {
	            // Only a boxed int compares equal here, so a level passed as long or string finds
	            // no row.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
