/*
 * Keeps the challenge fame table as a list of ChallengeFameSetting objects, built in two steps.
 * FillDbData stores raw db_challenge_fame records in db_manager, then WriteProperties turns
 * whatever db_manager holds into the list. Serialize and DeSerialize carry only the list through a
 * MemoryStream, as a short count followed by each record, and leave db_manager untouched.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using System;
using System.IO;

using AutoGenerate.DbClass;
using AutoGenerate.Type;
using AutoGenerate.Data;

namespace AutoGenerate.DataParserHelper
{
	[Serializable]
	public class ChallengeFameSettingData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_challenge_fame_manager db_manager = new db_challenge_fame_manager();
		/// <summary>
		/// WriteProperties clears and refills this same instance, while DeSerialize assigns a new
		/// one, so a reference held elsewhere only follows WriteProperties updates.
		/// </summary>
		public List<ChallengeFameSetting> ChallengeFameSettingList = new List<ChallengeFameSetting>();

		public ChallengeFameSettingData()
		{
			ChallengeFameSettingList = new List<ChallengeFameSetting>();
		}
		public ChallengeFameSettingData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			// The typed foreach casts each db_base, so an element of another type throws
			// InvalidCastException.
			foreach (db_challenge_fame db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			ChallengeFameSettingList.Clear();
			
			List<db_challenge_fame> challengefameDbs = db_manager.GetDataList();
			foreach(db_challenge_fame challengefameDb in challengefameDbs)
			{
				ChallengeFameSetting challengefame = new ChallengeFameSetting();
				
				challengefame.FillByDb(challengefameDb);
				
				ChallengeFameSettingList.Add(challengefame);
			}
		}

		#endregion

		public ChallengeFameSetting GetPropertyByKeyName(int key)
		{
		   // Scans the list in order and returns the first entry with this ID, or the type's
		   // default (null for a class) when none matches.
		   ChallengeFameSetting challengeFameSetting =  ChallengeFameSettingList.Find(delegate(ChallengeFameSetting tmp){ return  tmp.ID == key;});
		   return challengeFameSetting;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteShort(stream, (short)this.ChallengeFameSettingList.Count);
			foreach (ChallengeFameSetting temp in ChallengeFameSettingList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			int c = RecordHelper.ReadShort(stream);
			this.ChallengeFameSettingList = new List<ChallengeFameSetting>();
			for (int i = 0; i < c; i++)
			{
				ChallengeFameSetting lData = new ChallengeFameSetting();
				lData.DeSerialize(stream);
				this.ChallengeFameSettingList.Add(lData);
			}
		}
	}
}
