using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Keeps db_obstacle_defines rows as added and finds one by ObstacleType, so each obstacle kind
	/// is expected to appear once.
	/// </summary>
	public class db_obstacle_defines_manager : db_manager_base
	{
		private readonly List<db_obstacle_defines> _db_obstacle_definesList = new List<db_obstacle_defines>();
		public override void AddDbData(db_base data)
		{
			_db_obstacle_definesList.Add(data as db_obstacle_defines);
		}
		public List<db_obstacle_defines> GetDataList()
        {
            return _db_obstacle_definesList;
        }

        /// <summary>
        /// Enum Equals(object) needs the same enum type and value, so passing the enum's underlying
        /// int instead of an ObstacleType never matches.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_obstacle_defines db in _db_obstacle_definesList)
			{
                if (db.ObstacleType.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
