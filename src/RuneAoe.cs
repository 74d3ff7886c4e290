/*
 * Rune that adds an Aoe buff, passing its whole parameter array to the buff manager without
 * parsing it.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneAoe : RuneInfo
{
    public RuneAoe()
    {
    }

    protected override string GetDescription
    {
        get
        {
            // The description shows four parameters: a percentage, a number, an integer and a
            // percentage.
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1},{2},{3}",
                GetParamString(0, ParamType.percentage) + "," +
                GetParamString(1, ParamType.float_n) + "," +
                GetParamString(2, ParamType.int_n) + "," +
                GetParamString(3, ParamType.percentage));
        }
    }

    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        // Only a null or empty parameter array is rejected; its length is not checked further
        // here.
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
        {
            return;
        }
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.Aoe, runeProperty.Parameters);
    }
}
