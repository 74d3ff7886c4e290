/*
 * Stores db_iap_config rows and looks one up by its type_id string.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_iap_config_manager : db_manager_base
    {
	    private readonly List<db_iap_config> _db_iap_configList = new List<db_iap_config>();

	    public db_iap_config_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_iap_configList.Add(data as db_iap_config);
        }

	    public List<db_iap_config> GetDataList()
	    {
		    return _db_iap_configList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_iap_config db in _db_iap_configList)
            {
	            // string.Equals(object) is ordinal and case-sensitive and needs a string key; "A1"
	            // does not match "a1", and any other key type returns null.
	            if (db.type_id.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
