/*
 * Drives UnitBuffManager through its public calls only: buffs added per source and type, run down
 * by Update, summed as flat and share values, narrowed by target and troop type, and read through
 * a checker between CheckBuff and CheckOver.
 */
using AutoGenerate.Type;
using Xunit;

public class UnitBuffTests
{
    [Fact]
    public void BuffAddsItsValueForItsTimeAndThenStops()
    {
        UnitBuffManager buffs = new UnitBuffManager();
        UnitBuffAffectSource skill = new UnitBuffAffectSource();
        // Adds 5 flat and 0.2 as a share for 2 seconds, which the two Update calls below bracket.
        buffs.AddBuff(skill, UnitBuff.BuffType.AddDamage, 5f, 0.2f, 2f);

        buffs.Update(1.5f);
        Assert.Equal(5f, buffs.GetBuffValue(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All));
        Assert.Equal(0.2f, buffs.GetBuffValueP(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All));

        // 1.5 + 1 = 2.5 seconds have now passed, beyond the 2, so the buff is gone and its value
        // reads 0.
        buffs.Update(1f);
        Assert.False(buffs.HasBuff(UnitBuff.BuffType.AddDamage));
        Assert.Equal(0f, buffs.GetBuffValue(UnitBuff.BuffType.AddDamage, UnitBuffAffectSource.BuffTarget.All));
    }

    [Fact]
    public void SameSourceRefreshesItsBuffAndRemovalTakesOnlyItsOwn()
    {
        UnitBuffManager buffs = new UnitBuffManager();
        UnitBuffAffectSource guardian = new UnitBuffAffectSource();
        UnitBuffAffectSource rune = new UnitBuffAffectSource();
        // The guardian refreshes its cover every frame; it must not pile up.
        buffs.AddBuff(guardian, UnitBuff.BuffType.DecreaseHurt, 0f, 0.5f, 0.1f);
        // A second add from the same source: the 0.75 below is 0.5 + 0.25, so the guardian counts
        // once.
        buffs.AddBuff(guardian, UnitBuff.BuffType.DecreaseHurt, 0f, 0.5f, 0.1f);
        buffs.AddBuff(rune, UnitBuff.BuffType.DecreaseHurt, 0f, 0.25f, 0f);
        Assert.Equal(0.75f, buffs.GetBuffValueP(UnitBuff.BuffType.DecreaseHurt, UnitBuffAffectSource.BuffTarget.All));

        // Removing with BuffType.None takes the guardian's buff and leaves the rune's: 0.75 - 0.5
        // = 0.25.
        buffs.RemoveBuff(guardian, UnitBuff.BuffType.None);
        Assert.Equal(0.25f, buffs.GetBuffValueP(UnitBuff.BuffType.DecreaseHurt, UnitBuffAffectSource.BuffTarget.All));
    }

    [Fact]
    public void SideBuffReachesOnlyTheTroopTypesItNames()
    {
        UnitBuffManager side = new UnitBuffManager();
        UnitBuffAffectSource rune = new UnitBuffAffectSource();
        rune.buffTarget = UnitBuffAffectSource.BuffTarget.Troops;
        rune.subTargetTypes.Add((int)TroopName.Golem);
        // No time is given here; the rune's 100 reads for Golem troops and 0 for Footman troops
        // and for the hero.
        side.AddBuff(rune, UnitBuff.BuffType.AddHp, 100f, 0f);

        Assert.Equal(100f, side.GetBuffValue(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Troops, (int)TroopName.Golem));
        Assert.Equal(0f, side.GetBuffValue(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Troops, (int)TroopName.Footman));
        Assert.Equal(0f, side.GetBuffValue(UnitBuff.BuffType.AddHp, UnitBuffAffectSource.BuffTarget.Hero));
    }

    [Fact]
    public void DecreaseHurtCheckerGivesTheShareOnlyWhileChecked()
    {
        UnitBuffManager buffs = new UnitBuffManager();
        buffs.AddBuffChecker(new UnitBuffDecreaseHurtChecker(buffs));
        buffs.AddBuff(new UnitBuffAffectSource(), UnitBuff.BuffType.DecreaseHurt, 0f, 0.3f, 0f);

        // Before CheckBuff the checker adds nothing, though the 0.3 buff is already on.
        Assert.Equal(0f, buffs.GetBuffAddedValueFromChecker(UnitBuff.BuffType.DecreaseHurt));
        buffs.CheckBuff(UnitBuff.BuffType.DecreaseHurt);
        Assert.Equal(0.3f, buffs.GetBuffAddedValueFromChecker(UnitBuff.BuffType.DecreaseHurt));
        buffs.CheckOver(UnitBuff.BuffType.DecreaseHurt);
        Assert.False(buffs.IsChecked(UnitBuff.BuffType.DecreaseHurt));
    }
}
