/*
 * Keeps swordman level rows and finds the first one whose Level equals the key.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_swordman_manager : db_manager_base
    {
	    private readonly List<db_hero_swordman> _db_hero_swordmanList = new List<db_hero_swordman>();

	    public db_hero_swordman_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_hero_swordmanList.Add(data as db_hero_swordman);
        }

	    public List<db_hero_swordman> GetDataList()
	    {
		    return _db_hero_swordmanList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_swordman db in _db_hero_swordmanList)
            {
	            // The key must be a boxed int: a key of 4 returns the first Level 4 row, and a key
	            // of 4L returns null.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
