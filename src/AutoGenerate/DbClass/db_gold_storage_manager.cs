/*
 * Stores gold storage level rows and looks them up by Level, returning null when no row matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_gold_storage_manager : db_manager_base
    {
	    private readonly List<db_gold_storage> _db_gold_storageList = new List<db_gold_storage>();

	    public db_gold_storage_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_gold_storageList.Add(data as db_gold_storage);
        }

	    public List<db_gold_storage> GetDataList()
	    {
		    // The caller receives the stored list, not a copy, so edits show up in later lookups.
		    return _db_gold_storageList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_gold_storage db in _db_gold_storageList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
