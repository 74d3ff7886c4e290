/*
 * Stores db_camp rows as they are added and returns the first whose Level equals the given key, or
 * null when none does.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_camp_manager : db_manager_base
    {
	    private readonly List<db_camp> _db_campList = new List<db_camp>();

	    public db_camp_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // The as cast stores null for a record that is not a db_camp.
            _db_campList.Add(data as db_camp);
        }

	    public List<db_camp> GetDataList()
	    {
		    return _db_campList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_camp db in _db_campList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
