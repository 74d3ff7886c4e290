using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Holds the boar pet rows in load order, keyed by level.
	/// </summary>
	public class db_pet_boar_manager : db_manager_base
	{
		private readonly List<db_pet_boar> _db_pet_boarList = new List<db_pet_boar>();
		/// <summary>
		/// Rows must be db_pet_boar; any other type is stored as null.
		/// </summary>
		public override void AddDbData(db_base data)
		{
			_db_pet_boarList.Add(data as db_pet_boar);
		}
		/// <summary>
		/// Returns the live list; callers share it.
		/// </summary>
		public List<db_pet_boar> GetDataList()
        {
            return _db_pet_boarList;
        }

        /// <summary>
        /// Key must be a boxed int, and the first matching level wins.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_pet_boar db in _db_pet_boarList)
			{
                if (db.Level.Equals(key))
                {
                    return db;
                }
			}
			// Returns null if the level is missing.
			return null;
        }
	}
}
