/*
 * Holds the rule for combining runes of one level into the next. That covers the mana and soul
 * costs, the allowed upgrade count range, and two success-rate ranges kept apart for display and
 * for use. It is copied from a rune_make_rule record and round-tripped through a MemoryStream with
 * RecordHelper. Serialize writes eight ints and then four floats in declaration order, and
 * DeSerialize reads them in exactly that order.
 */
using UnityEngine;
using System.IO;
using AutoGenerate.DbClass;
namespace AutoGenerate.Data
{
	[System.Serializable]
	public class RuneMakeRule : PropertyBase
	{
		/// <summary>
		/// 【int】原石等级
		/// </summary>
		public int BaseRuneLevel;		
		/// <summary>
		/// 【int】可合成符石等级
		/// </summary>
		public int NextRuneLevel;		
		/// <summary>
		/// 【int】单颗消耗在合成升级符石上的魔力数
		/// </summary>
		public int RemoveCoseMana;		
		/// <summary>
		/// 【int】单颗消耗的符石友军数S
		/// </summary>
		public int RemoveCoseSoul;		
		/// <summary>
		/// 【int】亚合成消耗魔力数
		/// </summary>
		public int UpgradeCostMana;		
		/// <summary>
		/// 【int】合成消耗的符石友军数（S
		/// </summary>
		public int UpgradeCoseSoul;		
		/// <summary>
		/// 【int】可合成数量-Min
		/// </summary>
		public int MinUpgradeCount;		
		/// <summary>
		/// 【int】可合成数量-Max
		/// </summary>
		public int MaxUpgradeCount;		
		/// <summary>
		/// 【float】展示的成功率（显示第一级XX%,第二级%变为XX）
		/// </summary>
		public float MinSuccessRateDisplay;		
		/// <summary>
		/// 【float】MaxSuccessRateDisplay
		/// </summary>
		public float MaxSuccessRateDisplay;		
		/// <summary>
		/// 【float】判定成功使用的成功率（隐藏参数，用作浮动计算）
		/// </summary>
		public float MinSuccessRateUse;		
		/// <summary>
		/// 【float】MaxSuccessRateUse
		/// </summary>
		public float MaxSuccessRateUse;		
		public RuneMakeRule()
		{
		}
		public void FillByDb(db_base data)
		{
			// If data is not a rune_make_rule, dbInfo is null and the next line throws.
			rune_make_rule dbInfo = data as rune_make_rule;
			this.BaseRuneLevel = dbInfo.BaseRuneLevel;
			this.NextRuneLevel = dbInfo.NextRuneLevel;
			this.RemoveCoseMana = dbInfo.RemoveCoseMana;
			this.RemoveCoseSoul = dbInfo.RemoveCoseSoul;
			this.UpgradeCostMana = dbInfo.UpgradeCostMana;
			this.UpgradeCoseSoul = dbInfo.UpgradeCoseSoul;
			// MinUpgradeCount and MaxUpgradeCount are copied independently, and nothing here
			// checks that Min is at most Max. Any code that needs that ordering relies on the
			// source data to supply it.
			this.MinUpgradeCount = dbInfo.MinUpgradeCount;
			this.MaxUpgradeCount = dbInfo.MaxUpgradeCount;
			this.MinSuccessRateDisplay = dbInfo.MinSuccessRateDisplay;
			this.MaxSuccessRateDisplay = dbInfo.MaxSuccessRateDisplay;
			this.MinSuccessRateUse = dbInfo.MinSuccessRateUse;
			this.MaxSuccessRateUse = dbInfo.MaxSuccessRateUse;
		}
		public override void Serialize(MemoryStream stream)
		{
			RecordHelper.WriteInt(stream,this.BaseRuneLevel);
			RecordHelper.WriteInt(stream,this.NextRuneLevel);
			RecordHelper.WriteInt(stream,this.RemoveCoseMana);
			RecordHelper.WriteInt(stream,this.RemoveCoseSoul);
			RecordHelper.WriteInt(stream,this.UpgradeCostMana);
			RecordHelper.WriteInt(stream,this.UpgradeCoseSoul);
			RecordHelper.WriteInt(stream,this.MinUpgradeCount);
			RecordHelper.WriteInt(stream,this.MaxUpgradeCount);
			// The four rates are written as display Min, display Max, use Min, use Max.
			// DeSerialize must keep this exact pairing, or a display value would land in a use
			// field.
			RecordHelper.WriteFloat(stream,this.MinSuccessRateDisplay);
			RecordHelper.WriteFloat(stream,this.MaxSuccessRateDisplay);
			RecordHelper.WriteFloat(stream,this.MinSuccessRateUse);
			RecordHelper.WriteFloat(stream,this.MaxSuccessRateUse);
		}
		public override void DeSerialize(MemoryStream stream)
		{
			this.BaseRuneLevel = RecordHelper.ReadInt(stream);
			this.NextRuneLevel = RecordHelper.ReadInt(stream);
			this.RemoveCoseMana = RecordHelper.ReadInt(stream);
			this.RemoveCoseSoul = RecordHelper.ReadInt(stream);
			this.UpgradeCostMana = RecordHelper.ReadInt(stream);
			this.UpgradeCoseSoul = RecordHelper.ReadInt(stream);
			this.MinUpgradeCount = RecordHelper.ReadInt(stream);
			this.MaxUpgradeCount = RecordHelper.ReadInt(stream);
			this.MinSuccessRateDisplay = RecordHelper.ReadFloat(stream);
			this.MaxSuccessRateDisplay = RecordHelper.ReadFloat(stream);
			this.MinSuccessRateUse = RecordHelper.ReadFloat(stream);
			this.MaxSuccessRateUse = RecordHelper.ReadFloat(stream);
		}
	}
}
