/*
 * Maps one player level to the cumulative experience it needs, copied from a db_playerLevelData
 * record. It is written to or read from a stream as two ints, Level first and then Exp, in that
 * order on both sides.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class PlayerLevelInfo : PropertyBase
	{
		/// <summary>
		/// 【int】玩家等级（从1开始，只有背包这维度的数据）
		/// </summary>
		public int Level;		
		/// <summary>
		/// 【int】为达该玩家等级所需累计经验数值
		/// </summary>
		public int Exp;		
		public PlayerLevelInfo()
		{
		}
		public void FillByDb(db_base data)
		{
			db_playerLevelData dbInfo = data as db_playerLevelData;
			this.Level = dbInfo.Level;
			this.Exp = dbInfo.Exp;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.Level);
			RecordHelper.WriteInt(stream,this.Exp);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.Level = RecordHelper.ReadInt(stream);
			this.Exp = RecordHelper.ReadInt(stream);
		}
	}
}
