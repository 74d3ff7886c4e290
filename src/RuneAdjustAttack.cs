/*
 * Rune that raises a unit's attack range, attack speed and damage using three numeric parameters
 * from its rune property row.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneAdjustAttack : RuneInfo
{
    public RuneAdjustAttack()
    {
    }

    protected override string GetDescription
    {
        get
        {
            // Fills the three placeholders with parameters 0 and 1 as plain numbers and parameter
            // 2 as a percentage.
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1},{2}",
                GetParamString(0, ParamType.float_n) + "," +
                GetParamString(1, ParamType.float_n) + "," +
                GetParamString(2, ParamType.percentage));
        }
    }

    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        // All three parameters are required, and with fewer no buff is added. Each value is parsed
        // with the invariant culture, so '1.5' reads the same in every locale.
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length < 3)
        {
            return;
        }
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddAttackRange, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0, 0);
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddAttackSpeed, 0, float.Parse(runeProperty.Parameters[1], System.Globalization.CultureInfo.InvariantCulture), 0);
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.AddDamage, 0, float.Parse(runeProperty.Parameters[2], System.Globalization.CultureInfo.InvariantCulture), 0);
    }
}
