/*
 * Rune that registers its checker, then adds a ResistSilence buff valued at parameter 0, parsed as
 * a fraction; the description shows that value as a percentage.
 */
using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// 抵抗沉默
/// </summary>
public class RuneResistSilence : RuneInfo
{
	#region 属性
	protected override string GetDescription
	{
		get
		{
			return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName),"{0}",
				GetParamString(0,ParamType.percentage));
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
		// Without parameter 0, neither checker nor buff is added.
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
		{
			return;
		}

		buffManager.AddBuffChecker(new UnitBuffResistSilenceChecker(buffManager));
		buffManager.AddBuff(buffSource, UnitBuff.BuffType.ResistSilence,0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture),0);
	}
	#endregion //内部方法
}
