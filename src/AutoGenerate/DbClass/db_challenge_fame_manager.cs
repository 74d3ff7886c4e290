/*
 * Collects db_challenge_fame rows and finds one by ID; GetDataList hands out the list itself, so
 * changes made through it change what later lookups see.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_challenge_fame_manager : db_manager_base
    {
	    private readonly List<db_challenge_fame> _db_challenge_fameList = new List<db_challenge_fame>();

	    public db_challenge_fame_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_challenge_fameList.Add(data as db_challenge_fame);
        }

	    public List<db_challenge_fame> GetDataList()
	    {
		    return _db_challenge_fameList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_challenge_fame db in _db_challenge_fameList)
            {
	            // The key must be a boxed int; a null or absent key yields null.
	            if (db.ID.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
