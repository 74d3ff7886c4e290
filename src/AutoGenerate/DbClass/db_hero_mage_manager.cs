/*
 * Keeps mage level rows in insertion order and looks one up by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_mage_manager : db_manager_base
    {
	    private readonly List<db_hero_mage> _db_hero_mageList = new List<db_hero_mage>();

	    public db_hero_mage_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // The as cast stores null for a record that is not a db_hero_mage, so the record type
            // must match.
            _db_hero_mageList.Add(data as db_hero_mage);
        }

	    public List<db_hero_mage> GetDataList()
	    {
		    return _db_hero_mageList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_mage db in _db_hero_mageList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
