/*
 * Holds gold mine level rows; GeDbByKey returns the first row whose Level equals a boxed int key,
 * or null.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_gold_mine_manager : db_manager_base
    {
	    private readonly List<db_gold_mine> _db_gold_mineList = new List<db_gold_mine>();

	    public db_gold_mine_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // The list starts empty, so GeDbByKey returns null until rows are added here.
            _db_gold_mineList.Add(data as db_gold_mine);
        }

	    public List<db_gold_mine> GetDataList()
	    {
		    return _db_gold_mineList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_gold_mine db in _db_gold_mineList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
