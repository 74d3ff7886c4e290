/*
 * Stores db_ChallengeBaseConfig rows in the order they are added and finds one by ID.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_ChallengeBaseConfig_manager : db_manager_base
	{
		private readonly List<db_ChallengeBaseConfig> _db_ChallengeBaseConfigList = new List<db_ChallengeBaseConfig>();
		public override void AddDbData(db_base data)
        {
            // The as cast turns any argument that is not a db_ChallengeBaseConfig into null, and
            // that null is still added.
            _db_ChallengeBaseConfigList.Add(data as db_ChallengeBaseConfig);
        }
		
		public List<db_ChallengeBaseConfig> GetDataList()
		{
			// Returns the live list, so callers that add or remove entries change what GeDbByKey
			// searches.
			return _db_ChallengeBaseConfigList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _db_ChallengeBaseConfigList)
            {
                if (temp.ID.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
