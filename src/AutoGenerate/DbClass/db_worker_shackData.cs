/*
 * Holds per-level worker shack rows, which carry an UpgradingCostCrystal column where the other
 * building tables use UpgradingCostGold. Rows are appended by AddDbData and read back via
 * GetDataList.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_worker_shack : db_base
    {
        public int Level;
        public int Hitpoints;
        public int UpgradingCostCrystal;
        public int UpgradingTime;
        public int MainBuildingLv;
        public int Exp;
    } // class db_worker_shack          

    public class db_worker_shack_manager : db_manager_base
    {
        private readonly List<db_worker_shack> _db_worker_shackList = new List<db_worker_shack>();
        
        public override void AddDbData(db_base data)
        {
            _db_worker_shackList.Add(data as db_worker_shack);
        }

        public List<db_worker_shack> GetDataList()
        {
            return _db_worker_shackList;
        }

        /// <summary>
        /// Returns the earliest row whose Level equals a boxed int key; null when absent.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_worker_shackList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_worker_shack_manager
} // namespace AutoGenerate.DbClass
