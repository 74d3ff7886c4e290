/*
 * Rune that registers the silence checker, then adds a Silence buff from its parameter list; the
 * description shows parameters 0 and 1 as plain numbers.
 */
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

/// <summary>
/// 沉默
/// </summary>
public class RuneSilence : RuneInfo
{
	#region 属性
	protected override string GetDescription
	{
		get
		{
			return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName),"{0},{1}",
				GetParamString(0,ParamType.float_n)+","+GetParamString(1,ParamType.float_n));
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
		// With fewer than two parameters, no checker and no buff are added.
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length <2)
		{
			return;
		}

		buffManager.AddBuffChecker(new UnitBuffSilenceChecker(buffManager));
		buffManager.AddBuff(buffSource, UnitBuff.BuffType.Silence, runeProperty.Parameters);
	}
	#endregion //内部方法
}
