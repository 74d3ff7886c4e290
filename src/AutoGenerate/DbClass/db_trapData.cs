/*
 * Holds one row per trap level with upgrade, damage, range and refill columns, keyed by Level.
 * AddDbData appends rows in load order, GetDataList exposes that live list, and GeDbByKey scans it
 * from the front.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_trap : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public TargetType TargetType;
        public DamageType DamageType;
        public int Damage;
        public int Range;
        public float Radius;
        public float Delay;
        public int AoeLimit;
        public int Exp;
        public int AutoFillCountMax;
        public int FillOneCost;
    } // class db_trap          

    public class db_trap_manager : db_manager_base
    {
        private readonly List<db_trap> _db_trapList = new List<db_trap>();
        
        public override void AddDbData(db_base data)
        {
            _db_trapList.Add(data as db_trap);
        }

        public List<db_trap> GetDataList()
        {
            return _db_trapList;
        }

        /// <summary>
        /// The key must be a boxed int: Level 2 is found by (object)2 but not by 2L or "2". The
        /// first of any duplicate Levels is returned, and null comes back on a miss.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_trapList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_trap_manager
} // namespace AutoGenerate.DbClass
