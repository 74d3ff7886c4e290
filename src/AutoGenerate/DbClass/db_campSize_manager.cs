/*
 * Stores db_campSize rows in insertion order and looks them up by Level with a linear scan.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_campSize_manager : db_manager_base
    {
	    private readonly List<db_campSize> _db_campSizeList = new List<db_campSize>();

	    public db_campSize_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_campSizeList.Add(data as db_campSize);
        }

	    public List<db_campSize> GetDataList()
	    {
		    return _db_campSizeList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_campSize db in _db_campSizeList)
            {
	            // int.Equals(object) matches only a boxed int, so a key of another numeric type
	            // such as long never matches; the first row with that level wins.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
