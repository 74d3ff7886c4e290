/*
 * Rune that adds a damage-reflect buff valued at parameter 0, with parameter 1 choosing which kind
 * of hits are reflected.
 */
using UnityEngine;
using AutoGenerate.Type;

/// <summary>
/// 反弹伤害buff加成
/// </summary>
public class RuneReflectHurt : RuneInfo
{
	#region 属性
	protected override string GetDescription
	{
		get
		{
			// Parameter 1 is shown through localization, using its text as the key.
			return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName),"{0},{1}",
				GetParamString(0,ParamType.percentage)+","+GetParamString(1,ParamType.txt));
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
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
		{
			return;
		}

		// A missing parameter 1 or "all" gives ReflectHurt, "melee" gives ReflectMeleeHurt, and
		// any other text, not only "range", gives ReflectRangeHurt. Each buff type is paired with
		// its own checker, registered first.
		if (runeProperty.Parameters.Length == 1 || runeProperty.Parameters[1].Equals(c_type_all))
		{
			buffManager.AddBuffChecker(new UnitBuffReflectHurtChecker(buffManager));
			buffManager.AddBuff(buffSource, UnitBuff.BuffType.ReflectHurt,0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture),0);
		}
		else if (runeProperty.Parameters[1].Equals(c_type_melee))
		{
			buffManager.AddBuffChecker(new UnitBuffReflectMeleeHurtChecker(buffManager));
			buffManager.AddBuff(buffSource, UnitBuff.BuffType.ReflectMeleeHurt,0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture),0);
		}
		else
		{
			buffManager.AddBuffChecker(new UnitBuffReflectRangeHurtChecker(buffManager));
			buffManager.AddBuff(buffSource, UnitBuff.BuffType.ReflectRangeHurt,0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture),0);
		}
	}
	#endregion //内部方法
}
