/*
 * Rune that adds a damage buff whose amount is parameter 0, parsed with the invariant culture.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneDpsBuff : RuneInfo
{
    public RuneDpsBuff()
    {
    }

    protected override string GetDescription
    {
        get
        {
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0}",
                GetParamString(0, ParamType.percentage));
        }
    }

    /// <summary>
    /// The amount goes into AddBuff's second value slot and appears as a percentage in the
    /// description; null or empty parameters add nothing.
    /// </summary>
    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
        {
            return;
        }
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddDamage, 0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0);
    }
}
