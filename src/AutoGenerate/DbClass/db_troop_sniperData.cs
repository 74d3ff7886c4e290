/*
 * Stores per-level sniper troop stats and research costs in an insertion-ordered list. AddDbData
 * appends, and GetDataList returns that same list.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_troop_sniper : db_base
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
    } // class db_troop_sniper          

    public class db_troop_sniper_manager : db_manager_base
    {
        private readonly List<db_troop_sniper> _db_troop_sniperList = new List<db_troop_sniper>();
        
        public override void AddDbData(db_base data)
        {
            _db_troop_sniperList.Add(data as db_troop_sniper);
        }

        public List<db_troop_sniper> GetDataList()
        {
            return _db_troop_sniperList;
        }

        /// <summary>
        /// Returns the first row whose Level equals the key. Only a boxed int matches, so (object)2
        /// finds Level 2 while "2" or 2L give null, as does an empty list.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_troop_sniperList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_troop_sniper_manager
} // namespace AutoGenerate.DbClass
