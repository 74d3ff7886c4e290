/*
 * Stores equipment skill rows and offers two lookups: GeDbByKey returns the first row with a given
 * ID, and GeDbByForeignKey returns every row sharing an EquipName.
 */
using System.Collections.Generic;
using AutoGenerate.Type;

namespace AutoGenerate.DbClass
{
    public class db_equip_skill_plus_manager : db_manager_base
    {
	    private readonly List<db_equip_skill_plus> _db_equip_skill_plusList = new List<db_equip_skill_plus>();

	    public db_equip_skill_plus_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_equip_skill_plusList.Add(data as db_equip_skill_plus);
        }

	    public List<db_equip_skill_plus> GetDataList()
	    {
		    return _db_equip_skill_plusList;
	    }
        
        public override db_base[] GeDbByForeignKey(object key)
        {
            // Rows keep insertion order; if three rows carry the key's EquipName, a three-element
            // array comes back, and with none an empty array, never null.
            List<db_base> lists = new List<db_base>();
            foreach (db_equip_skill_plus db in _db_equip_skill_plusList)
            {
	            if (db.EquipName.Equals(key))
		            lists.Add(db);
            }
            return lists.ToArray();
        }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_equip_skill_plus db in _db_equip_skill_plusList)
            {
	            if (db.ID.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
