/*
 * Stores db_ChallengeSectionRule rows in insertion order and finds one by its SectionType enum
 * value.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_ChallengeSectionRule_manager : db_manager_base
	{
		private readonly List<db_ChallengeSectionRule> _db_ChallengeSectionRuleList = new List<db_ChallengeSectionRule>();
		public override void AddDbData(db_base data)
        {
            _db_ChallengeSectionRuleList.Add(data as db_ChallengeSectionRule);
        }
		
		public List<db_ChallengeSectionRule> GetDataList()
		{
			return _db_ChallengeSectionRuleList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _db_ChallengeSectionRuleList)
            {
                // Enum Equals needs a boxed ChallengeSectionType of the same value, so passing the
                // same number as a plain int never matches. The first rule with that type wins.
                if (temp.SectionType.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
