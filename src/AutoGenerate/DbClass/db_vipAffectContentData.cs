/*
 * Holds one row per VIP level with point thresholds, bonus multipliers and daily limits, keyed by
 * Level. AddDbData appends rows in load order, and GetDataList exposes that live list to callers.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_vipAffectContent : db_base
    {
        public int Level;
        public int Points;
        public float HeroPvpExpEnhance;
        public int HeroPvpExpEnhanceNumPerDay;
        public int LuckyEnhance;
        public float LootAmountEnhance;
        public int LootAmountEnhanceNumPerDay;
        public int BonusPointsForLoginPerDay;
        public int PenaltyPointsForExpirePerDay;
    } // class db_vipAffectContent          

    public class db_vipAffectContent_manager : db_manager_base
    {
        private readonly List<db_vipAffectContent> _db_vipAffectContentList = new List<db_vipAffectContent>();
        
        public override void AddDbData(db_base data)
        {
            _db_vipAffectContentList.Add(data as db_vipAffectContent);
        }

        public List<db_vipAffectContent> GetDataList()
        {
            return _db_vipAffectContentList;
        }

        /// <summary>
        /// Scans from the front for a Level equal to the key. An int key of 1 finds Level 1, while
        /// a long or string key never matches. The first duplicate wins, and null comes back on a
        /// miss.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_vipAffectContentList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_vipAffectContent_manager
} // namespace AutoGenerate.DbClass
