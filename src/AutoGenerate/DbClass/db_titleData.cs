/*
 * Stores title rows, each holding a PlayerTitleType, a language string and a colour string.
 * AddDbData fills an insertion-ordered list, and GeDbByKey searches it from the front by Id.
 */
using System.Collections.Generic;
using UnityEngine;
using AutoGenerate.Type;
using AutoGenerate;

namespace AutoGenerate.DbClass
{
    public class db_title : db_base
    {
        public int Id;
        public PlayerTitleType Type;
        public string MultiLanguage;
        public string TitleColor;
    } // class db_title          

    public class db_title_manager : db_manager_base
    {
        private readonly List<db_title> _db_titleList = new List<db_title>();
        
        public override void AddDbData(db_base data)
        {
            _db_titleList.Add(data as db_title);
        }

        public List<db_title> GetDataList()
        {
            return _db_titleList;
        }

        /// <summary>
        /// Returns the first row whose Id equals a boxed int key; duplicates after it are never
        /// reached, and a miss gives null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
            foreach (var item in _db_titleList)
            {
                if (item.Id.Equals(key))
                {
                    return item;
                }
            }
            return null;
        }
    } // class db_title_manager
} // namespace AutoGenerate.DbClass
