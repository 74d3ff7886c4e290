/*
 * Rune that registers a hero self-explosion checker and adds the matching buff with the unparsed
 * parameter array.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneHeroSelfExplosive : RuneInfo
{
    public RuneHeroSelfExplosive()
    {
    }

    protected override string GetDescription
    {
        get
        {
            // The description shows a percentage, a number and an integer.
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1},{2}",
                GetParamString(0, ParamType.percentage) + "," +
                GetParamString(1, ParamType.float_n) + "," +
                GetParamString(2, ParamType.int_n));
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
        buffManager.AddBuffChecker(new UnitBuffHeroSelfExplosiveChecker(buffManager));
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.HeroSelfExplosive,  runeProperty.Parameters);
    }
}
