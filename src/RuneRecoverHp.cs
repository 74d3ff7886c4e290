/*
 * Rune that registers the recover checker, then adds a RecoverHp buff built from its whole
 * parameter list.
 */
using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// 每s回复%生命值
/// </summary>
public class RuneRecoverHp : RuneInfo
{
	#region 属性
	protected override string GetDescription
	{
		get
		{
			// Parameter 0 as a percentage and parameter 1 as a number, joined with a comma to fit
			// the "{0},{1}" pattern.
			return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName),"{0},{1}",
				GetParamString(0,ParamType.percentage)+","+GetParamString(1,ParamType.float_n));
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
		// Both parameters are required; with fewer, neither checker nor buff is added.
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length <2)
		{
			return;
		}


		buffManager.AddBuffChecker(new UnitBuffRecoverHpChecker(buffManager));
		buffManager.AddBuff(buffSource, UnitBuff.BuffType.RecoverHp,runeProperty.Parameters);
	}
	#endregion //内部方法
}
