using System.Collections.Generic;

namespace AutoGenerate.DbClass
{
	/// <summary>
	/// Holds db_payProps_defines rows and resolves a PayPropsType to its row; GetDataList returns
	/// the live list in load order.
	/// </summary>
	public class db_payProps_defines_manager : db_manager_base
	{
		private readonly List<db_payProps_defines> _db_payProps_definesList = new List<db_payProps_defines>();
		public override void AddDbData(db_base data)
		{
			_db_payProps_definesList.Add(data as db_payProps_defines);
		}
		public List<db_payProps_defines> GetDataList()
        {
            return _db_payProps_definesList;
        }

        /// <summary>
        /// The key must be a PayPropsType value; an int with the same numeric value fails
        /// Enum.Equals and the method returns null.
        /// </summary>
        public override db_base GeDbByKey(object key)
        {
			foreach(db_payProps_defines db in _db_payProps_definesList)
			{
                if (db.PayPropsType.Equals(key))
                {
                    return db;
                }
			}
			return null;
        }
	}
}
