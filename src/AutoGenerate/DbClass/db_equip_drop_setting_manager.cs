/*
 * Keeps db_equip_drop_setting rows and finds one by ID with a linear search, returning null when
 * the list is empty or no ID matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_equip_drop_setting_manager : db_manager_base
    {
	    private readonly List<db_equip_drop_setting> _db_equip_drop_settingList = new List<db_equip_drop_setting>();

	    public db_equip_drop_setting_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_equip_drop_settingList.Add(data as db_equip_drop_setting);
        }

	    public List<db_equip_drop_setting> GetDataList()
	    {
		    // Returns the stored list itself, not a copy.
		    return _db_equip_drop_settingList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_equip_drop_setting db in _db_equip_drop_settingList)
            {
	            if (db.ID.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
