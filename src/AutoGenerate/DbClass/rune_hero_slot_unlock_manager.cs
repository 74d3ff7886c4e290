/*
 * Keeps rune_hero_slot_unlock rows in load order. AddDbData appends each row, and GeDbByKey scans
 * the list that GetDataList returns for a matching HeroRuneSlotId.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class rune_hero_slot_unlock_manager : db_manager_base
	{
		private readonly List<rune_hero_slot_unlock> _rune_hero_slot_unlockList = new List<rune_hero_slot_unlock>();
		public override void AddDbData(db_base data)
        {
            _rune_hero_slot_unlockList.Add(data as rune_hero_slot_unlock);
        }
		
		public List<rune_hero_slot_unlock> GetDataList()
		{
			return _rune_hero_slot_unlockList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _rune_hero_slot_unlockList)
            {
                // HeroRuneSlotId.Equals(key) holds only for a boxed int of the same value. The
                // first match is returned, and a slot id with no row gives null.
                if (temp.HeroRuneSlotId.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
