/*
 * Builds ChallengeBaseConfigProperty objects from db_ChallengeBaseConfig rows and stores them in a
 * list that is searched by ID and written to or read from a binary stream. FillDbData collects
 * rows in db_manager, and WriteProperties converts them into ChallengeBaseConfigPropertyList.
 * Serialize and DeSerialize carry that list, so it can be restored without the rows.
 */
using AutoGenerate.DbClass;
using AutoGenerate.Data;
using System;
using System.Collections.Generic;
using System.IO;
namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ChallengeBaseConfigPropertyData : DataBase
	{
		public db_ChallengeBaseConfig_manager db_manager = new db_ChallengeBaseConfig_manager();

		public List<ChallengeBaseConfigProperty> ChallengeBaseConfigPropertyList = new List<ChallengeBaseConfigProperty>();

		public ChallengeBaseConfigPropertyData()
		{
		}

		public ChallengeBaseConfigPropertyData(DataManager manager) : base(manager)
		{
		}

		public override void FillDbData(List<db_base> dbs)
		{
			// The typed foreach casts each db_base, so any other row type throws
			// InvalidCastException.
			foreach (db_ChallengeBaseConfig tmp in dbs)
			{
				db_manager.AddDbData(tmp);
			}
		}

		public override void WriteProperties()
		{
			ChallengeBaseConfigPropertyList.Clear();
			List<db_ChallengeBaseConfig> dataList = db_manager.GetDataList();
			foreach (db_ChallengeBaseConfig item in dataList)
			{
				ChallengeBaseConfigProperty challengeBaseConfigProperty = new ChallengeBaseConfigProperty();
				challengeBaseConfigProperty.FillByDb(item);
				ChallengeBaseConfigPropertyList.Add(challengeBaseConfigProperty);
			}
		}

		public ChallengeBaseConfigProperty GetPropertyByKeyName(int key)
		{
			// Matches on ID in list order. The first entry with that ID wins, and a missing ID
			// returns the default value.
			ChallengeBaseConfigProperty challengeBaseConfigProperty = ChallengeBaseConfigPropertyList.Find((ChallengeBaseConfigProperty tmp) => tmp.ID == key);
			return challengeBaseConfigProperty;
		}

		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)ChallengeBaseConfigPropertyList.Count);
			foreach (ChallengeBaseConfigProperty challengeBaseConfigPropertyData in ChallengeBaseConfigPropertyList)
			{
				challengeBaseConfigPropertyData.Serialize(stream);
			}
		}

		public override void DeSerialize(MemoryStream stream)
		{
			int num = RecordHelper.ReadShort(stream);
			// A fresh list is assigned, so the entries read replace, rather than extend, any list
			// built by WriteProperties.
			ChallengeBaseConfigPropertyList = new List<ChallengeBaseConfigProperty>();
			for (int i = 0; i < num; i++)
			{
				ChallengeBaseConfigProperty item = new ChallengeBaseConfigProperty();
				item.DeSerialize(stream);
				ChallengeBaseConfigPropertyList.Add(item);
			}
		}
	}
}
