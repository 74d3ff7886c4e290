/*
 * Abstract base for data tables that load database rows, write properties, and serialize to or
 * from a memory stream; subclasses implement all four.
 */
using AutoGenerate.Data;
using System.Collections.Generic;
using System;
using AutoGenerate.DbClass;

namespace AutoGenerate.DataParserHelper
{
	#region DataBase
	[Serializable]
	public abstract class DataBase
	{
			

		/// <summary>
		/// Stays null when the parameterless constructor is used.
		/// </summary>
		protected DataManager manager;
		public DataBase()
		{
		}
		public DataBase(DataManager manager)
		{
			this.manager = manager;
		}
		public abstract void FillDbData(System.Collections.Generic.List<AutoGenerate.DbClass.db_base> dbs);
		public abstract void WriteProperties();
		public abstract void Serialize(System.IO.MemoryStream stream);
		public abstract void DeSerialize(System.IO.MemoryStream stream);
	}
	#endregion
}
