/*
 * Keeps item_drop_setting rows in load order. GeDbByKey looks one up by Id with a linear scan over
 * the list that GetDataList returns.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class item_drop_setting_manager : db_manager_base
	{
		private readonly List<item_drop_setting> _item_drop_settingList = new List<item_drop_setting>();
		public override void AddDbData(db_base data)
        {
            _item_drop_settingList.Add(data as item_drop_setting);
        }
		
		public List<item_drop_setting> GetDataList()
		{
			return _item_drop_settingList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _item_drop_settingList)
            {
                // Only a boxed int key can equal Id. If several rows share an Id, the first one
                // added is returned. If none matches, the result is null.
                if (temp.Id.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
