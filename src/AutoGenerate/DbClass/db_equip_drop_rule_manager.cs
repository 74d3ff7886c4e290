/*
 * Collects equipment drop rule rows in insertion order and looks one up by ID.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_equip_drop_rule_manager : db_manager_base
    {
	    private readonly List<db_equip_drop_rule> _db_equip_drop_ruleList = new List<db_equip_drop_rule>();

	    public db_equip_drop_rule_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            // Each call appends, even when a row with the same ID already exists; GeDbByKey then
            // returns only the first of them.
            _db_equip_drop_ruleList.Add(data as db_equip_drop_rule);
        }

	    public List<db_equip_drop_rule> GetDataList()
	    {
		    return _db_equip_drop_ruleList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_equip_drop_rule db in _db_equip_drop_ruleList)
            {
	            if (db.ID.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
