/*
 * Holds a per-level table of scale, shadow and position floats and looks rows up by Level.
 * AddDbData appends rows one at a time to an insertion-ordered list. GetDataList hands back that
 * same list, and GeDbByKey scans it for the first row whose Level equals the key.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_spell_castSize : db_base
    {
        public int Level;
        public float ScaleX;
        public float ScaleY;
        public float ShadowScaleX;
        public float ShadowScaleY;
        public float ShadowPosX;
        public float ShadowPosY;
        public float ShadowPosZ;
        public float PosX;
        public float PosY;
        public float PosZ;
    } // class db_spell_castSize          

    public class db_spell_castSize_manager : db_manager_base
    {
        private readonly List<db_spell_castSize> _db_spell_castSizeList = new List<db_spell_castSize>();
        
        public override void AddDbData(db_base data)
        {
            _db_spell_castSizeList.Add(data as db_spell_castSize);
        }

        public List<db_spell_castSize> GetDataList()
        {
            return _db_spell_castSizeList;
        }

        /// <summary>
        /// Matching goes through int.Equals(object), so only a boxed int can hit. Key 2 finds the
        /// first row with Level 2, while 2L or "2" return null, as does any key on an empty list.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_spell_castSizeList)
            {
                if (item.Level.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_spell_castSize_manager
} // namespace AutoGenerate.DbClass
