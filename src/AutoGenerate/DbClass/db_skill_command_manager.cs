/*
 * Collects db_skill_command rows in load order and looks one up by Level, returning null when no
 * row matches.
 */
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_skill_command_manager : db_manager_base
	{
		private readonly List<db_skill_command> _db_skill_commandList = new List<db_skill_command>();
		public override void AddDbData(db_base data)
		{
			_db_skill_commandList.Add(data as db_skill_command);
		}
		public List<db_skill_command> GetDataList()
        {
            return _db_skill_commandList;
        }

        /// <summary>
        /// Rows sharing a Level resolve to the first one added; keys of a type other than int never
        /// match.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_skill_command db in _db_skill_commandList)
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
