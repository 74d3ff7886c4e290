/*
 * Keeps item_property rows in load order. GeDbByKey finds one by Id by scanning every row until a
 * match.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class item_property_manager : db_manager_base
	{
		private readonly List<item_property> _item_propertyList = new List<item_property>();
		public override void AddDbData(db_base data)
        {
            _item_propertyList.Add(data as item_property);
        }
		
		public List<item_property> GetDataList()
		{
			return _item_propertyList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _item_propertyList)
            {
                // Id.Equals(key) fails for keys that are not boxed ints. Duplicate Ids resolve to
                // the row added first, and a miss yields null.
                if (temp.Id.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
