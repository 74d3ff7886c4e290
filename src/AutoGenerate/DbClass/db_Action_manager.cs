/*
 * Keeps db_Action rows in insertion order and finds one by ActionID with a linear scan.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class db_Action_manager : db_manager_base
	{
		private readonly List<db_Action> _db_ActionList = new List<db_Action>();
		public override void AddDbData(db_base data)
        {
            _db_ActionList.Add(data as db_Action);
        }
		
		public List<db_Action> GetDataList()
		{
			return _db_ActionList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _db_ActionList)
            {
                // int.Equals(object) matches only a boxed int of equal value, so 5 matches but 5L
                // or "5" does not; the first match wins.
                if (temp.ActionID.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
