/*
 * Stores purchasable VIP item rows, with period, cost and daily refund fields, keyed by Id.
 * AddDbData appends in load order, and GetDataList returns the shared list.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_vipItem : db_base
    {
        public int Id;
        public int PeriodDay;
        public int Cost;
        public int BackCrystalPerDay;
        public int BackCycleDay;
        public int BonusPointsForBought;
    } // class db_vipItem          

    public class db_vipItem_manager : db_manager_base
    {
        private readonly List<db_vipItem> _db_vipItemList = new List<db_vipItem>();
        
        public override void AddDbData(db_base data)
        {
            _db_vipItemList.Add(data as db_vipItem);
        }

        public List<db_vipItem> GetDataList()
        {
            return _db_vipItemList;
        }

        /// <summary>
        /// Returns the first row whose Id equals a boxed int key, or null when none does.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_vipItemList)
            {
                if (item.Id.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_vipItem_manager
} // namespace AutoGenerate.DbClass
