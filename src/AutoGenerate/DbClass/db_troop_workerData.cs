/*
 * Holds per-level worker rows carrying only Level and Life, appended by AddDbData and searched by
 * GeDbByKey.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_troop_worker : db_base
    {
        public int Level;
        public int Life;
    } // class db_troop_worker          

    public class db_troop_worker_manager : db_manager_base
    {
        private readonly List<db_troop_worker> _db_troop_workerList = new List<db_troop_worker>();
        
        public override void AddDbData(db_base data)
        {
            _db_troop_workerList.Add(data as db_troop_worker);
        }

        public List<db_troop_worker> GetDataList()
        {
            return _db_troop_workerList;
        }

        /// <summary>
        /// Returns the first row whose Level equals a boxed int key. Other key types or an empty
        /// list give null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_troop_workerList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_troop_worker_manager
} // namespace AutoGenerate.DbClass
