using UnityEngine;

/// <summary>
/// 增加宿主血量
/// </summary>
public class RunePowerPet : RuneInfo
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
	/// Requires one parameter, since only the first is read, so a rune with none adds no
	/// buff.
	/// </summary>
	protected override void AddBuffs(UnitBuffManager buffManager)
	{
		if (runeProperty.Parameters == null || runeProperty.Parameters.Length <1)
		{
			return;
		}

		// Adds health by the fraction in the first parameter, shown as a percentage in the
		// description.
		buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddHp, 
		                    0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture),
		                    0);
	}
	#endregion //内部方法
}
