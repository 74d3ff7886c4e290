/*
 * Rune that grants a critical-hit buff by first registering a critical-hit checker and then adding
 * the buff with the raw parameters.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneCriticalHit : RuneInfo
{
    public RuneCriticalHit()
    {
    }

    protected override string GetDescription
    {
        get
        {
            // Both placeholders are shown as percentages.
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1}",
                GetParamString(0, ParamType.percentage) + "," +
                GetParamString(1, ParamType.percentage));
        }
    }

    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        // Null or empty parameters add neither the checker nor the buff.
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
        {
            return;
        }
        buffManager.AddBuffChecker(new UnitBuffCriticalHitChecker(buffManager));
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.CriticalHit,  runeProperty.Parameters);
    }
}
