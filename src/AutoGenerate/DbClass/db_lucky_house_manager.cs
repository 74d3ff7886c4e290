/*
 * Holds lucky house level rows and finds the first one whose Level equals the key.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_lucky_house_manager : db_manager_base
    {
	    private readonly List<db_lucky_house> _db_lucky_houseList = new List<db_lucky_house>();

	    public db_lucky_house_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // The as cast stores null for any record that is not a db_lucky_house, so callers must
            // add the matching type.
            _db_lucky_houseList.Add(data as db_lucky_house);
        }

	    public List<db_lucky_house> GetDataList()
	    {
		    return _db_lucky_houseList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_lucky_house db in _db_lucky_houseList)
            {
	            if (db.Level.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
