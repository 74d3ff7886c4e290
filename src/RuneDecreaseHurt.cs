/*
 * Rune that reduces damage taken. Its second parameter chooses reduction of all damage, melee
 * damage only or ranged damage only, and its first parameter sets the amount.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneDecreaseHurt : RuneInfo
{
    public RuneDecreaseHurt()
    {
    }

    protected override string GetDescription
    {
        get
        {
            // Parameter 1 is shown as text, not as a number.
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1}",
                GetParamString(0, ParamType.percentage) + "," +
                GetParamString(1, ParamType.txt));
        }
    }

    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
        {
            return;
        }

        // A missing second parameter, or one equal to c_type_all, selects reduction of all damage,
        // c_type_melee selects melee, and any other value falls through to ranged. Each branch
        // pairs its own checker with its own buff type, and parameter 0 is parsed with the
        // invariant culture and passed as the buff's second value.
        if (runeProperty.Parameters.Length == 1 || runeProperty.Parameters[1].Equals(c_type_all))
        {
            buffManager.AddBuffChecker(new UnitBuffDecreaseHurtChecker(buffManager));
            buffManager.AddBuff(buffSource, UnitBuff.BuffType.DecreaseHurt,  0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0);
        }
        else if (runeProperty.Parameters[1].Equals(c_type_melee))
        {
            buffManager.AddBuffChecker(new UnitBuffDecreaseMeleeHurtChecker(buffManager));
            buffManager.AddBuff(buffSource, UnitBuff.BuffType.DecreaseMeleeHurt, 0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0);
        }
        else
        {
            buffManager.AddBuffChecker(new UnitBuffDecreaseRangeHurtChecker(buffManager));
            buffManager.AddBuff(buffSource, UnitBuff.BuffType.DecreaseRangeHurt, 0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0);
        }
    }
}
