/*
 * Stores equipment property rows and finds one by its EquipName enum value.
 */
using System.Collections.Generic;
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_equip_property_manager : db_manager_base
    {
	    private readonly List<db_equip_property> _db_equip_propertyList = new List<db_equip_property>();

	    public db_equip_property_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_equip_propertyList.Add(data as db_equip_property);
        }

	    public List<db_equip_property> GetDataList()
	    {
		    return _db_equip_propertyList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_equip_property db in _db_equip_propertyList)
            {
	            // Enum Equals(object) needs a boxed value of the same EquipName type; passing the
	            // underlying int does not match, and the method returns null.
	            if (db.EquipName.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
