/*
 * Holds per-level rows of the greed troop table. AddDbData appends in load order, and GetDataList
 * exposes the list that lookups search.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_troop_greed : db_base
    {
        public int Level;
        public int Life;
        public int Dps;
        public int DamagePerAttack;
        public float AttackPerSecond;
        public int TrainingCost;
        public int ResearchCost;
        public int LaboratoryLevelRequired;
        public int ResearchTime;
    } // class db_troop_greed          

    public class db_troop_greed_manager : db_manager_base
    {
        private readonly List<db_troop_greed> _db_troop_greedList = new List<db_troop_greed>();
        
        public override void AddDbData(db_base data)
        {
            _db_troop_greedList.Add(data as db_troop_greed);
        }

        public List<db_troop_greed> GetDataList()
        {
            return _db_troop_greedList;
        }

        /// <summary>
        /// Returns the first row whose Level equals a boxed int key; for example (object)3 hits
        /// Level 3 while 3L misses. No match gives null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_troop_greedList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_troop_greed_manager
} // namespace AutoGenerate.DbClass
