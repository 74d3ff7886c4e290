using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Stores db_pve_info rows in load order and looks one up by LevelID rather than by a Level
	/// field.
	/// </summary>
	public class db_pve_info_manager : db_manager_base
	{
		private readonly List<db_pve_info> _db_pve_infoList = new List<db_pve_info>();
		public override void AddDbData(db_base data)
		{
			_db_pve_infoList.Add(data as db_pve_info);
		}
		public List<db_pve_info> GetDataList()
        {
            return _db_pve_infoList;
        }

        /// <summary>
        /// Scans for the first LevelID equal to a boxed int key; a missing stage or a non-int key
        /// yields null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_pve_info db in _db_pve_infoList)
			{
                if (db.LevelID.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
