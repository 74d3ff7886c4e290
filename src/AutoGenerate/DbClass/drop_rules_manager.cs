/*
 * Keeps drop_rules rows in the order they are added. GeDbByKey scans the same list that
 * GetDataList hands out.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class drop_rules_manager : db_manager_base
	{
		private readonly List<drop_rules> _drop_rulesList = new List<drop_rules>();
		public override void AddDbData(db_base data)
        {
            _drop_rulesList.Add(data as drop_rules);
        }
		
		public List<drop_rules> GetDataList()
		{
			return _drop_rulesList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _drop_rulesList)
            {
                // Only a boxed int equal to ID matches, so a long or string key finds nothing.
                // With duplicate IDs, the earliest row is returned.
                if (temp.ID.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
