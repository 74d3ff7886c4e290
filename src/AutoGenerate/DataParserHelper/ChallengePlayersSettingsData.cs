/*
 * Loads challenge player settings in two stages. FillDbData adds incoming db_ChallengePlayers
 * records to db_manager, and WriteProperties then builds one ChallengePlayersSettings per stored
 * record. The finished list can be written to and read back from a MemoryStream without going
 * through db_manager again. Lookups go through GetPropertyByKeyName by ID.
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
	public class ChallengePlayersSettingsData : DataBase
	{
		#region 同步服务器配置

		//缓存配置Db
		public db_ChallengePlayers_manager db_manager = new db_ChallengePlayers_manager();
		public List<ChallengePlayersSettings> ChallengePlayersSettingsList = new List<ChallengePlayersSettings>();

		public ChallengePlayersSettingsData()
		{
			ChallengePlayersSettingsList = new List<ChallengePlayersSettings>();
		}
		public ChallengePlayersSettingsData(DataManager manager):base(manager)
		{
		}
		public override void FillDbData(List<db_base> dbs)
		{
			foreach (db_ChallengePlayers db in dbs)
			{
				db_manager.AddDbData(db);
			}
		}
		public override void WriteProperties()
		{
			// Clearing first makes a repeated call rebuild the list rather than append duplicates;
			// entries follow GetDataList order.
			ChallengePlayersSettingsList.Clear();
			
			List<db_ChallengePlayers> challengePlayersDbs = db_manager.GetDataList();
			foreach(db_ChallengePlayers challengePlayersDb in challengePlayersDbs)
			{
				ChallengePlayersSettings challengePlayers = new ChallengePlayersSettings();
				
				challengePlayers.FillByDb(challengePlayersDb);
				
				ChallengePlayersSettingsList.Add(challengePlayers);
			}
		}

		#endregion

		public ChallengePlayersSettings GetPropertyByKeyName(int key)
		{
		   ChallengePlayersSettings challengePlayersSettings =  ChallengePlayersSettingsList.Find(delegate(ChallengePlayersSettings tmp){ return  tmp.ID == key;});
		   return challengePlayersSettings;
		}
		public override void Serialize(MemoryStream stream)
		{
			// The count is cast to short, so the list must stay at or below 32767 entries for
			// DeSerialize to read the same number back.
			RecordHelper.WriteShort(stream, (short)this.ChallengePlayersSettingsList.Count);
			foreach (ChallengePlayersSettings temp in ChallengePlayersSettingsList)
			{
				temp.Serialize(stream);
			}
		}
		public override void DeSerialize(MemoryStream stream)
		{
			// Reads the count Serialize wrote, then one record per step in the same order they
			// were written.
			int c = RecordHelper.ReadShort(stream);
			this.ChallengePlayersSettingsList = new List<ChallengePlayersSettings>();
			for (int i = 0; i < c; i++)
			{
				ChallengePlayersSettings lData = new ChallengePlayersSettings();
				lData.DeSerialize(stream);
				this.ChallengePlayersSettingsList.Add(lData);
			}
		}
	}
}
