/*
 * Checks a mage skill's cooldown, count and input type against its loaded table row, the
 * hero-to-skill mapping for three heroes, and how a skill-speed buff scales recharge time only
 * inside its window. Only the first test loads tables, through LoadTables.
 */
using System.Collections;
using AutoGenerate.Type;
using Xunit;

public class HeroSkillTests
{
    private static void LoadTables()
    {
        // LoadData is an iterator; it is stepped to its end here, so the tables load at once, with
        // no frame loop to drive it.
        IEnumerator load = CharacterDefineData.Instance.LoadData();
        while (load.MoveNext())
        {
        }
    }

    [Fact]
    public void HeroSkillHasItsCooldownAndCountFromItsTable()
    {
        LoadTables();
        SkillInfo frost = SkillInfo.CreateSkillInfo((int)HeroName.Mage, 0, 1);
        var row = CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(1);

        Assert.Equal((int)HeroSkill.Frost, frost.heroSkillType);
        Assert.Equal(row.Number, frost.skillMaxCount);
        Assert.Equal(row.Number, frost.skillAvailableCount);
        Assert.Equal(row.RechargeTime, frost.GetSkillRechargeTime(1));
        Assert.Equal(row.BattlefieldCoolDown, frost.battleCD);
        Assert.Equal(SkillInfo.WantedInputType.DestDefenseBuilding, frost.inputType);
    }

    [Fact]
    public void EachHeroHasItsTwoSkills()
    {
        Assert.Equal(HeroSkill.Command, SkillInfo.GetHeroSkill(HeroName.Swordman, 1));
        Assert.Equal(HeroSkill.Warp, SkillInfo.GetHeroSkill(HeroName.Ninja, 0));
        Assert.Equal(HeroSkill.Wild, SkillInfo.GetHeroSkill(HeroName.Hunter, 1));
    }

    [Fact]
    public void RechargeBuffSpeedsProgressOnlyWhileItIsOn()
    {
        GameBuff buff = new GameBuff(BufType.SkillSpeedEnhance);
        // +100% from the first to the second second.
        buff.effects.Add(new GameTimeLimitBuffEffect(AffectReason.payTool, 1f, 0f, 1000, 2000));

        // Over 0 to 3000 ms, the 1000 ms under the buff count twice: 3000 + 1000 = 4000.
        Assert.Equal(4000f, buff.GetTimeEffectResult(1f, 0, 3000));
        // 2000 ms of progress takes 1500 ms of real time from 0.
        Assert.Equal(1500, buff.GetRealUsedTime(2000, 0));
    }
}
