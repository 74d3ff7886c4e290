/*
 * Rune that adds two buffs, damage from parameter 0 and hit points from parameter 1, both shown as
 * percentages.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneDpsHpBuff : RuneInfo
{
    public RuneDpsHpBuff()
    {
    }

    protected override string GetDescription
    {
        get
        {
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1}",
                GetParamString(0, ParamType.percentage) + "," +
               GetParamString(1, ParamType.percentage));
        }
    }

    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        // Both parameters are required, and with fewer than two neither buff is added. Each value
        // is parsed with the invariant culture and passed as AddBuff's second value.
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length < 2)
        {
            return;
        }
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddDamage, 0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0);
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddHp, 0, float.Parse(runeProperty.Parameters[1], System.Globalization.CultureInfo.InvariantCulture), 0);
    }
}
