using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    /// <summary>
    /// Holds db_mFame rows and returns the first whose ID equals the key, or null.
    /// </summary>
    public class db_mFame_manager : db_manager_base
    {
	    private readonly List<db_mFame> _db_mFameList = new List<db_mFame>();

	    public db_mFame_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // A record of another type is stored as null by the as cast.
            _db_mFameList.Add(data as db_mFame);
        }

	    public List<db_mFame> GetDataList()
	    {
		    return _db_mFameList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_mFame db in _db_mFameList)
            {
	            if (db.ID.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
