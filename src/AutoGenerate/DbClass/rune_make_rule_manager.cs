/*
 * Keeps rune_make_rule rows in load order. GeDbByKey finds the rule whose BaseRuneLevel equals the
 * key.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class rune_make_rule_manager : db_manager_base
	{
		private readonly List<rune_make_rule> _rune_make_ruleList = new List<rune_make_rule>();
		public override void AddDbData(db_base data)
        {
            _rune_make_ruleList.Add(data as rune_make_rule);
        }
		
		public List<rune_make_rule> GetDataList()
		{
			return _rune_make_ruleList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _rune_make_ruleList)
            {
                // This is an exact int match against a boxed key. The first row with that
                // BaseRuneLevel wins, and null comes back when no rule has it.
                if (temp.BaseRuneLevel.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
