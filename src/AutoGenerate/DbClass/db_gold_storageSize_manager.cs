/*
 * Keeps gold storage size rows and finds one by Level in insertion order.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_gold_storageSize_manager : db_manager_base
    {
	    private readonly List<db_gold_storageSize> _db_gold_storageSizeList = new List<db_gold_storageSize>();

	    public db_gold_storageSize_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_gold_storageSizeList.Add(data as db_gold_storageSize);
        }

	    public List<db_gold_storageSize> GetDataList()
	    {
		    return _db_gold_storageSizeList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_gold_storageSize db in _db_gold_storageSizeList)
            {
	            // For a key of 2, the scan returns the first row with Level 2; a key of 2.0f is a
	            // float, not an int, so it matches nothing.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
