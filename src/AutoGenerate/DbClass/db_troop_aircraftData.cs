/*
 * Keeps per-level aircraft troop stats and research costs in an insertion-ordered list fed by
 * AddDbData. GetDataList returns that list itself rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_troop_aircraft : db_base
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
    } // class db_troop_aircraft          

    public class db_troop_aircraft_manager : db_manager_base
    {
        private readonly List<db_troop_aircraft> _db_troop_aircraftList = new List<db_troop_aircraft>();
        
        public override void AddDbData(db_base data)
        {
            _db_troop_aircraftList.Add(data as db_troop_aircraft);
        }

        public List<db_troop_aircraft> GetDataList()
        {
            return _db_troop_aircraftList;
        }

        /// <summary>
        /// Walks the list and returns the first row whose Level equals the key. A boxed int is
        /// needed, so key 4 hits Level 4 while 4L misses and yields null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_troop_aircraftList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_troop_aircraft_manager
} // namespace AutoGenerate.DbClass
