/*
 * Holds one PVE level configuration row and moves it between three forms. FillByDb copies it from
 * a db_pve_info record, Serialize writes it to a MemoryStream through RecordHelper, and
 * DeSerialize reads it back. The stream carries no field names, so the two stream methods must
 * visit the fields in the same order with the same read and write calls. Reordering a field on one
 * side without the other shifts every later read and corrupts the rest of the record.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
using AutoGenerate.Type;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PVEConfigs : PropertyBase
	{
		/// <summary>
		/// 【int】自己的关卡id（1501+的auto，刷怪）
		/// </summary>
		public int LevelID;		
		/// <summary>
		/// 【string】关卡场景名称
		/// </summary>
		public string MapName;		
		/// <summary>
		/// 【int []】int【下个关卡（1-3个），auto0，boss1，boss2，boss3，auto1，auto2，第四个关卡】
		/// </summary>
		public int[] NextLevel;		
		/// <summary>
		/// 【string】levelIcon
		/// </summary>
		public string levelIcon;		
		/// <summary>
		/// 【float】金币额外增加比重
		/// </summary>
		public float GoldAddition;		
		/// <summary>
		/// 【float】体力消耗额外增加比重
		/// </summary>
		public float EnergyAddition;		
		/// <summary>
		/// 【int】所属章节
		/// </summary>
		public int EventID;		
		/// <summary>
		/// 【string】RewardOne
		/// </summary>
		public string RewardOne;		
		/// <summary>
		/// 【string】RewardTwo
		/// </summary>
		public string RewardTwo;		
		/// <summary>
		/// 【string】RewardThree
		/// </summary>
		public string RewardThree;		
		public PVEConfigs()
		{
		}
		public void FillByDb(db_base data)
		{
			// The cast uses as, so a db_base of any other type leaves dbInfo null and the next
			// line throws a NullReferenceException.
			db_pve_info dbInfo = data as db_pve_info;
			this.LevelID = dbInfo.LevelID;
			this.MapName = dbInfo.MapName;
			this.NextLevel = dbInfo.NextLevel;
			this.levelIcon = dbInfo.levelIcon;
			this.GoldAddition = dbInfo.GoldAddition;
			this.EnergyAddition = dbInfo.EnergyAddition;
			this.EventID = dbInfo.EventID;
			this.RewardOne = dbInfo.RewardOne;
			this.RewardTwo = dbInfo.RewardTwo;
			this.RewardThree = dbInfo.RewardThree;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.LevelID);
			RecordHelper.WriteString(stream,this.MapName);
			// NextLevel goes out as a short count followed by one int per entry, so it must be
			// non-null and hold no more than 32767 items. For example, {1502, 1503} is written as
			// the short 2 and then the ints 1502 and 1503.
			RecordHelper.WriteShort(stream,(short)this.NextLevel.Length);
			for(var i=0;i<this.NextLevel.Length;i++)
			{
				RecordHelper.WriteInt(stream,this.NextLevel[i]);
			}
			RecordHelper.WriteString(stream,this.levelIcon);
			RecordHelper.WriteFloat(stream,this.GoldAddition);
			RecordHelper.WriteFloat(stream,this.EnergyAddition);
			RecordHelper.WriteInt(stream,this.EventID);
			RecordHelper.WriteString(stream,this.RewardOne);
			RecordHelper.WriteString(stream,this.RewardTwo);
			RecordHelper.WriteString(stream,this.RewardThree);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.LevelID = RecordHelper.ReadInt(stream);
			this.MapName = RecordHelper.ReadString(stream);
			// The short count is read first and the array is sized from it. A count of 0 gives an
			// empty array, not null, so a null NextLevel never comes back from the stream.
			int nextLevelCount = RecordHelper.ReadShort(stream);
			this.NextLevel = new int[nextLevelCount];
			for(var i=0;i<nextLevelCount;i++)
			{
				this.NextLevel[i] = RecordHelper.ReadInt(stream);
			}
			this.levelIcon = RecordHelper.ReadString(stream);
			this.GoldAddition = RecordHelper.ReadFloat(stream);
			this.EnergyAddition = RecordHelper.ReadFloat(stream);
			this.EventID = RecordHelper.ReadInt(stream);
			this.RewardOne = RecordHelper.ReadString(stream);
			this.RewardTwo = RecordHelper.ReadString(stream);
			this.RewardThree = RecordHelper.ReadString(stream);
		}
	}
}
