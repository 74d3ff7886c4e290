/*
 * Keeps help rows in load order. GeDbByKey searches them one by one for an id equal to the key.
 */
using System;
using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	public class help_manager : db_manager_base
	{
		private readonly List<help> _helpList = new List<help>();
		public override void AddDbData(db_base data)
        {
            _helpList.Add(data as help);
        }
		
		public List<help> GetDataList()
		{
			// This is the live list rather than a copy, so changes made through it also change
			// what GeDbByKey finds.
			return _helpList;
		}
		
        public override db_base GeDbByKey(object key)
        {
            foreach (var temp in _helpList)
            {
                if (temp.id.Equals(key))
                    return temp;
            }
            return null;
        }
	}
}
