/*
 * Rune that registers an extra-hurt-to-soldier checker and adds the matching buff, whose amount is
 * parameter 0.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneExtraHurtToSoldier : RuneInfo
{
    public RuneExtraHurtToSoldier()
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
    /// Skipped entirely when the parameters are null or empty; otherwise the amount is parsed with
    /// the invariant culture, passed as AddBuff's second value and shown as a percentage.
    /// </summary>
    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
        {
            return;
        }
        buffManager.AddBuffChecker(new UnitBuffExtraHurtToSoldierChecker(buffManager));
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.ExtraHurtToSoldier, 0, float.Parse(runeProperty.Parameters[0], System.Globalization.CultureInfo.InvariantCulture), 0);
    }
}
