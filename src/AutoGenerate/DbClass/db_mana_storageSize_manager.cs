using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Buffers db_mana_storageSize rows as they are added; GetDataList hands out the backing list
	/// itself, so its order is load order.
	/// </summary>
	public class db_mana_storageSize_manager : db_manager_base
	{
		private readonly List<db_mana_storageSize> _db_mana_storageSizeList = new List<db_mana_storageSize>();
		public override void AddDbData(db_base data)
		{
			_db_mana_storageSizeList.Add(data as db_mana_storageSize);
		}
		public List<db_mana_storageSize> GetDataList()
        {
            return _db_mana_storageSizeList;
        }

        /// <summary>
        /// Compares each Level with the key via int.Equals(object): key 5 as int returns the Level
        /// 5 row, any unmatched or non-int key returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_mana_storageSize db in _db_mana_storageSizeList)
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
