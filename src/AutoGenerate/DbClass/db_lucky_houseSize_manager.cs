/*
 * Stores lucky house size rows and looks one up by Level.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_lucky_houseSize_manager : db_manager_base
    {
	    private readonly List<db_lucky_houseSize> _db_lucky_houseSizeList = new List<db_lucky_houseSize>();

	    public db_lucky_houseSize_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_lucky_houseSizeList.Add(data as db_lucky_houseSize);
        }

	    public List<db_lucky_houseSize> GetDataList()
	    {
		    return _db_lucky_houseSizeList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_lucky_houseSize db in _db_lucky_houseSizeList)
            {
	            // This is a linear scan that stops at the first row with an equal Level; a non-int
	            // key or an unmatched level returns null.
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
