/*
 * Holds db_commonQuest_define rows and returns them either all at once through GetDataList, which
 * exposes the stored list itself, or singly by Id through GeDbByKey.
 */
using System.Collections.Generic;
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_commonQuest_define_manager : db_manager_base
    {
	    private readonly List<db_commonQuest_define> _db_commonQuest_defineList = new List<db_commonQuest_define>();

	    public db_commonQuest_define_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_commonQuest_defineList.Add(data as db_commonQuest_define);
        }

	    public List<db_commonQuest_define> GetDataList()
	    {
		    return _db_commonQuest_defineList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_commonQuest_define db in _db_commonQuest_defineList)
            {
	            // This is a linear scan: with duplicate Ids the earliest added row is returned,
	            // and a non-int key returns null.
	            if (db.Id.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
