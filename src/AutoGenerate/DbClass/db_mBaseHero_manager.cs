/*
 * Stores db_mBaseHero rows and looks one up by the float BaseLVFormBase.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
    public class db_mBaseHero_manager : db_manager_base
    {
	    private readonly List<db_mBaseHero> _db_mBaseHeroList = new List<db_mBaseHero>();

	    public db_mBaseHero_manager()
	    {
	    }

        public override void AddDbData(db_base data)
        {
            _db_mBaseHeroList.Add(data as db_mBaseHero);
        }

	    public List<db_mBaseHero> GetDataList()
	    {
		    return _db_mBaseHeroList;
	    }
        
        
        public override db_base GeDbByKey(object key)
        {
            foreach (db_mBaseHero db in _db_mBaseHeroList)
            {
	            // float.Equals(object) needs a boxed float with exactly the same value; a key of 5
	            // passed as an int does not match a stored 5f.
	            if (db.BaseLVFormBase.Equals(key))
		            return db;
            }
            return null;
        }
        
        }
}
