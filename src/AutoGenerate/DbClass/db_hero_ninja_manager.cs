/*
 * Holds ninja level rows; GeDbByKey scans them front to back for a matching Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_ninja_manager : db_manager_base
    {
	    private readonly List<db_hero_ninja> _db_hero_ninjaList = new List<db_hero_ninja>();

	    public db_hero_ninja_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_hero_ninjaList.Add(data as db_hero_ninja);
        }

	    public List<db_hero_ninja> GetDataList()
	    {
		    return _db_hero_ninjaList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_ninja db in _db_hero_ninjaList)
            {
	            // With duplicate levels the first added row is returned; an empty list or
	            // unmatched key returns null.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
