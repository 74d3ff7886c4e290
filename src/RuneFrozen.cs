/*
 * Rune that registers a frozen checker and adds a Frozen buff carrying the raw parameter array.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneFrozen : RuneInfo
{
    public RuneFrozen()
    {
    }

    protected override string GetDescription
    {
        get
        {
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1}",
                GetParamString(0, ParamType.float_n) + "," +
                GetParamString(1, ParamType.float_n));
        }
    }

    /// <summary>
    /// At least two parameters are required, both shown as plain numbers in the description; with
    /// fewer, neither the checker nor the buff is added.
    /// </summary>
    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length < 2)
        {
            return;
        }
        buffManager.AddBuffChecker(new UnitBuffFrozenChecker(buffManager));
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.Frozen, runeProperty.Parameters);
    }
}
