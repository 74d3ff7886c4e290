/*
 * Keeps per-level footman troop stats and upgrade research data in insertion order. AddDbData
 * appends and GetDataList returns the same list object.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_troop_footman : db_base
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
    } // class db_troop_footman          

    public class db_troop_footman_manager : db_manager_base
    {
        private readonly List<db_troop_footman> _db_troop_footmanList = new List<db_troop_footman>();
        
        public override void AddDbData(db_base data)
        {
            _db_troop_footmanList.Add(data as db_troop_footman);
        }

        public List<db_troop_footman> GetDataList()
        {
            return _db_troop_footmanList;
        }

        /// <summary>
        /// Linear search by Level: key 5 returns the first row with Level 5, while a key of type
        /// long, short or string always ends in null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_troop_footmanList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_troop_footman_manager
} // namespace AutoGenerate.DbClass
