using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Stores db_shop_shield rows as added and looks one up by ID instead of by level.
	/// </summary>
	public class db_shop_shield_manager : db_manager_base
	{
		private readonly List<db_shop_shield> _db_shop_shieldList = new List<db_shop_shield>();
		public override void AddDbData(db_base data)
		{
			_db_shop_shieldList.Add(data as db_shop_shield);
		}
		public List<db_shop_shield> GetDataList()
        {
            return _db_shop_shieldList;
        }

        /// <summary>
        /// First row whose ID equals a boxed int key is returned; any other key type or absent ID
        /// returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_shop_shield db in _db_shop_shieldList)
			{
                if (db.ID.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
