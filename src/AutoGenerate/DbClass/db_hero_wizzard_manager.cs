/*
 * Stores wizzard level rows in insertion order and looks one up by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_wizzard_manager : db_manager_base
    {
	    private readonly List<db_hero_wizzard> _db_hero_wizzardList = new List<db_hero_wizzard>();

	    public db_hero_wizzard_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // Rows are appended with no duplicate check, and a record of another type becomes a
            // null entry.
            _db_hero_wizzardList.Add(data as db_hero_wizzard);
        }

	    public List<db_hero_wizzard> GetDataList()
	    {
		    return _db_hero_wizzardList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_wizzard db in _db_hero_wizzardList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
