/*
 * Keeps item_rarity_interval rows in load order. GeDbByKey finds the row whose MainLv equals the
 * key by walking the list from the front.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class item_rarity_interval_manager : db_manager_base
	{
		private readonly List<item_rarity_interval> _item_rarity_intervalList = new List<item_rarity_interval>();
		public override void AddDbData(db_base data)
        {
            _item_rarity_intervalList.Add(data as item_rarity_interval);
        }
		
		public List<item_rarity_interval> GetDataList()
		{
			return _item_rarity_intervalList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _item_rarity_intervalList)
            {
                // Only an exact MainLv matches, so a level with no row returns null rather than
                // the nearest interval. A key that is not a boxed int matches nothing.
                if (temp.MainLv.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
