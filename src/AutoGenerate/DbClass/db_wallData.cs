/*
 * Keeps per-level wall rows with hitpoints, gold upgrade cost, time and required main building
 * level. AddDbData appends them, and GetDataList exposes the list.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_wall : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostGold;
        public int UpgradingTime;
        public int MainBuildingLv;
        public int Exp;
    } // class db_wall          

    public class db_wall_manager : db_manager_base
    {
        private readonly List<db_wall> _db_wallList = new List<db_wall>();
        
        public override void AddDbData(db_base data)
        {
            _db_wallList.Add(data as db_wall);
        }

        public List<db_wall> GetDataList()
        {
            return _db_wallList;
        }

        /// <summary>
        /// First-match scan by Level; only a boxed int key can match, otherwise null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_wallList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_wall_manager
} // namespace AutoGenerate.DbClass
