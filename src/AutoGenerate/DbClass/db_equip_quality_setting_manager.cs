/*
 * Holds quality setting rows and looks one up by Quality, scanning in insertion order and
 * returning null when nothing matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_equip_quality_setting_manager : db_manager_base
    {
	    private readonly List<db_equip_quality_setting> _db_equip_quality_settingList = new List<db_equip_quality_setting>();

	    public db_equip_quality_setting_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // The as cast turns a record of any other type into a null entry in the list.
            _db_equip_quality_settingList.Add(data as db_equip_quality_setting);
        }

	    public List<db_equip_quality_setting> GetDataList()
	    {
		    return _db_equip_quality_settingList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_equip_quality_setting db in _db_equip_quality_settingList)
            {
	            if (db.Quality.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
