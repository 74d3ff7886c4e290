/*
 * Stores hero settings rows and returns the one whose HeroName equals the key.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_hero_settings_manager : db_manager_base
    {
	    private readonly List<db_hero_settings> _db_hero_settingsList = new List<db_hero_settings>();

	    public db_hero_settings_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_hero_settingsList.Add(data as db_hero_settings);
        }

	    public List<db_hero_settings> GetDataList()
	    {
		    return _db_hero_settingsList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_hero_settings db in _db_hero_settingsList)
            {
	            // The key must be a boxed HeroName; an int with the same underlying value does not
	            // compare equal, so null is returned.
	            if (db.HeroName.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
