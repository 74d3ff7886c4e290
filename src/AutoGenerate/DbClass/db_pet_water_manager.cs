using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Holds the water pet rows in load order, keyed by level.
	/// </summary>
	public class db_pet_water_manager : db_manager_base
	{
		private readonly List<db_pet_water> _db_pet_waterList = new List<db_pet_water>();
		/// <summary>
		/// Rows must be db_pet_water; any other type is stored as null.
		/// </summary>
		public override void AddDbData(db_base data)
		{
			_db_pet_waterList.Add(data as db_pet_water);
		}
		/// <summary>
		/// Returns the live list, not a copy.
		/// </summary>
		public List<db_pet_water> GetDataList()
        {
            return _db_pet_waterList;
        }

        /// <summary>
        /// Key must be a boxed int. For example, 2L never matches level 2.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_pet_water db in _db_pet_waterList)
			{
                if (db.Level.Equals(key))
                {
                    return db;
                }
			}
			// Returns null when no row matches.
			return null;
        }
	}
}
