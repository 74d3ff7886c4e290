/*
 * Keeps item_bag_expand rows in load order. GeDbByKey matches the key against Slots.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class item_bag_expand_manager : db_manager_base
	{
		private readonly List<item_bag_expand> _item_bag_expandList = new List<item_bag_expand>();
		public override void AddDbData(db_base data)
        {
            _item_bag_expandList.Add(data as item_bag_expand);
        }
		
		public List<item_bag_expand> GetDataList()
		{
			return _item_bag_expandList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _item_bag_expandList)
            {
                // Slots.Equals(key) needs a boxed int, so a lookup by any other type returns null.
                // With repeated Slots values, the first row added is returned.
                if (temp.Slots.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
