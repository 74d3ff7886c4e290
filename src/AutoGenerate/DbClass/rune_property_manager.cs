/*
 * Keeps rune_property rows in load order. GeDbByKey scans them by Id, and GetDataList hands out
 * the same list.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class rune_property_manager : db_manager_base
	{
		private readonly List<rune_property> _rune_propertyList = new List<rune_property>();
		public override void AddDbData(db_base data)
        {
            _rune_propertyList.Add(data as rune_property);
        }
		
		public List<rune_property> GetDataList()
		{
			return _rune_propertyList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _rune_propertyList)
            {
                // A key that is not a boxed int never equals Id. For repeated Ids, the row added
                // first is returned, and a miss returns null.
                if (temp.Id.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
