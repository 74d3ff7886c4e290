/*
 * Rune that shows parameter 0 as a percentage in its description and adds a LastHitRecoverHp buff
 * with that value, along with its checker.
 */
using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// 修补（收割补兵后，恢复生命值）
/// </summary>
public class RuneLasthitRecoverHp : RuneInfo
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
	/// <summary>
	/// Needs parameter 0. The checker is registered before the buff, and the buff gets the raw
	/// fraction, such as 0.5, which the description shows as 50%.
	/// </summary>
	protected override void AddBuffs(UnitBuffManager buffManager)
	{
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length <1)
		{
			return;
		}

		buffManager.AddBuffChecker(new UnitBuffLastHitRecoverHpChecker(buffManager));
		buffManager.AddBuff(buffSource, UnitBuff.BuffType.LastHitRecoverHp,0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture),0);
	}
	#endregion //内部方法
}
