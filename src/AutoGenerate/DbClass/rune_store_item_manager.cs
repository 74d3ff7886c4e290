/*
 * Keeps rune_store_item rows in load order. GeDbByKey is keyed by RuneStoreType with a
 * front-to-back scan.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class rune_store_item_manager : db_manager_base
	{
		private readonly List<rune_store_item> _rune_store_itemList = new List<rune_store_item>();
		public override void AddDbData(db_base data)
        {
            _rune_store_itemList.Add(data as rune_store_item);
        }
		
		public List<rune_store_item> GetDataList()
		{
			return _rune_store_itemList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _rune_store_itemList)
            {
                // When several rows share a RuneStoreType, only the first one added is returned.
                // To see all of them, go through GetDataList.
                if (temp.RuneStoreType.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
