/*
 * Rune that installs a building self-explosion checker on the unit's buff manager, then adds the
 * matching buff with the raw parameter array.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

public class RuneBuildingSelfExplosive : RuneInfo
{
    public RuneBuildingSelfExplosive()
    {
    }

    protected override string GetDescription
    {
        get
        {
            // The description formats two plain numbers and an integer.
            return UtilityEx.TranTextBySymbol(Localization.instance.Get(_descriptionName), "{0},{1},{2}",
                GetParamString(0, ParamType.float_n) + "," +
                GetParamString(1, ParamType.float_n) + "," +
                GetParamString(2, ParamType.int_n));
        }
    }

    /// <summary>
    /// The checker is registered before the buff, and neither is added when the rune has no
    /// parameters.
    /// </summary>
    protected override void AddBuffs(UnitBuffManager buffManager)
    {
        if (runeProperty.Parameters == null || runeProperty.Parameters.Length == 0)
        {
            return;
        }
        buffManager.AddBuffChecker(new UnitBuffBuildingSelfExplosiveChecker(buffManager));
        buffManager.AddBuff(buffSource, UnitBuff.BuffType.BuildingSelfExplosive, runeProperty.Parameters);
    }
}
