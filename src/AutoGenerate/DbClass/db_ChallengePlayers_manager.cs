/*
 * Keeps db_ChallengePlayers rows in insertion order and finds one by ID.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_ChallengePlayers_manager : db_manager_base
	{
		private readonly List<db_ChallengePlayers> _db_ChallengePlayersList = new List<db_ChallengePlayers>();
		public override void AddDbData(db_base data)
        {
            _db_ChallengePlayersList.Add(data as db_ChallengePlayers);
        }
		
		public List<db_ChallengePlayers> GetDataList()
		{
			return _db_ChallengePlayersList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _db_ChallengePlayersList)
            {
                // The key must be a boxed int: for an ID of 2, key 2 matches and 2.0f does not.
                // Duplicate IDs return the first entry.
                if (temp.ID.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
