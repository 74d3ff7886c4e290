/*
 * Gathers db_skill_iceArmor rows through AddDbData and finds one by Level; AddDbData must run
 * first or lookups return null.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_iceArmor_manager : db_manager_base
	{
		private readonly List<db_skill_iceArmor> _db_skill_iceArmorList = new List<db_skill_iceArmor>();
		public override void AddDbData(db_base data)
		{
			_db_skill_iceArmorList.Add(data as db_skill_iceArmor);
		}
		public List<db_skill_iceArmor> GetDataList()
        {
            return _db_skill_iceArmorList;
        }

        /// <summary>
        /// First row whose Level equals a boxed int key wins; a key of another numeric type, such
        /// as long, never matches.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_iceArmor db in _db_skill_iceArmorList)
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
