/*
 * Keeps quest target rows in the order AddDbData receives them; GeDbByKey walks that list and
 * returns the first row whose Id equals the key, or null.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_commonQuestTarget_define_manager : db_manager_base
    {
	    private readonly List<db_commonQuestTarget_define> _db_commonQuestTarget_defineList = new List<db_commonQuestTarget_define>();

	    public db_commonQuestTarget_define_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // Anything other than a db_commonQuestTarget_define is stored as null by the as cast,
            // so callers must pass the matching type.
            _db_commonQuestTarget_defineList.Add(data as db_commonQuestTarget_define);
        }

	    public List<db_commonQuestTarget_define> GetDataList()
	    {
		    return _db_commonQuestTarget_defineList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_commonQuestTarget_define db in _db_commonQuestTarget_defineList)
            {
	            if (db.Id.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
