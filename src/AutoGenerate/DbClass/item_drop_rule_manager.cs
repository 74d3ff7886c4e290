/*
 * Keeps item_drop_rule rows in load order. AddDbData appends them, GetDataList exposes the list,
 * and GeDbByKey scans it by ID.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class item_drop_rule_manager : db_manager_base
	{
		private readonly List<item_drop_rule> _item_drop_ruleList = new List<item_drop_rule>();
		public override void AddDbData(db_base data)
        {
            _item_drop_ruleList.Add(data as item_drop_rule);
        }
		
		public List<item_drop_rule> GetDataList()
		{
			return _item_drop_ruleList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _item_drop_ruleList)
            {
                // The match is by int.Equals(object), so key must be a boxed int. It returns the
                // earliest row with that ID, or null when none has it.
                if (temp.ID.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
