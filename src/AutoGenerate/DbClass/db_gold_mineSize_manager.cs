/*
 * Stores gold mine size rows and looks one up by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_gold_mineSize_manager : db_manager_base
    {
	    private readonly List<db_gold_mineSize> _db_gold_mineSizeList = new List<db_gold_mineSize>();

	    public db_gold_mineSize_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // Each record is appended with no duplicate check; a record of the wrong type becomes
            // a null entry through the as cast.
            _db_gold_mineSizeList.Add(data as db_gold_mineSize);
        }

	    public List<db_gold_mineSize> GetDataList()
	    {
		    return _db_gold_mineSizeList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_gold_mineSize db in _db_gold_mineSizeList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
