/*
 * Rune that registers the repair checker, then adds a Repair buff from its full parameter list.
 * Its description shows parameter 0 as a percentage and parameters 1 and 2 as numbers.
 */
using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// 小兵修理，按生命上限的%回血
/// </summary>
public class RuneRepair : RuneInfo
{
	#region 属性
	protected override string GetDescription
	{
		get
		{
			return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName),"{0},{1},{2}",
				GetParamString(0,ParamType.percentage)+","+GetParamString(1,ParamType.float_n)+","+GetParamString(2,ParamType.float_n));
		}
	}

	#endregion //边际属性

	#region public方法

	#endregion //公有方法

	#region 消息响应

	#endregion // 消息响应

	#region 内部方法
	protected override void AddBuffs(UnitBuffManager buffManager)
	{
		// Only an empty list is rejected here; the buff receives the parameters as they are.
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
		{
			return;
		}

		buffManager.AddBuffChecker(new UnitBuffRepairChecker(buffManager));
		buffManager.AddBuff(buffSource, UnitBuff.BuffType.Repair,runeProperty.Parameters);
	}
	#endregion //内部方法
}
