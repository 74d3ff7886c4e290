/*
 * Stores star bonus rows and looks one up by its StartNum field.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_destroy_star_bonus_manager : db_manager_base
    {
	    private readonly List<db_destroy_star_bonus> _db_destroy_star_bonusList = new List<db_destroy_star_bonus>();

	    public db_destroy_star_bonus_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_destroy_star_bonusList.Add(data as db_destroy_star_bonus);
        }

	    public List<db_destroy_star_bonus> GetDataList()
	    {
		    return _db_destroy_star_bonusList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_destroy_star_bonus db in _db_destroy_star_bonusList)
            {
	            // This is an exact boxed-int match on StartNum: a key of 3 finds the first row
	            // with StartNum 3, while 3L or "3" finds nothing and the method returns null.
	            if (db.StartNum.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
