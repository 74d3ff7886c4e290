/*
 * Holds db_mana_storage rows and resolves a Level to its row; AddDbData must run before lookups or
 * every lookup returns null.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_mana_storage_manager : db_manager_base
	{
		private readonly List<db_mana_storage> _db_mana_storageList = new List<db_mana_storage>();
		public override void AddDbData(db_base data)
		{
			_db_mana_storageList.Add(data as db_mana_storage);
		}
		public List<db_mana_storage> GetDataList()
        {
            return _db_mana_storageList;
        }

        /// <summary>
        /// Stops at the first row whose Level equals the boxed int key, so a repeated Level keeps
        /// only its earliest row reachable.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_mana_storage db in _db_mana_storageList)
			{
                if (db.Level.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
