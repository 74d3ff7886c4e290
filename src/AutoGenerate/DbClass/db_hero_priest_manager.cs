/*
 * Stores priest level rows and returns them all or finds one by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_priest_manager : db_manager_base
    {
	    private readonly List<db_hero_priest> _db_hero_priestList = new List<db_hero_priest>();

	    public db_hero_priest_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_hero_priestList.Add(data as db_hero_priest);
        }

	    public List<db_hero_priest> GetDataList()
	    {
		    // This returns the live list, so a caller that adds or removes rows also changes what
		    // GeDbByKey sees.
		    return _db_hero_priestList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_priest db in _db_hero_priestList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
