using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillCommandInfo : SkillInfo
{
    public SkillCommandInfo()
    {
    }

    public override void Fill(int heroLevel)
    {
        heroSkillType = (int)HeroSkill.Command;

        SwordmanSkillCommandProperty propertyData = CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(heroLevel);
        range = propertyData.CastDistance;
        // The command heals the troops; it deals no damage itself.
        damage = 0;
        battleCD = propertyData.BattlefieldCoolDown;

        inputType = WantedInputType.destBuilding;
        sellectionType = GetHeroSellectionType.YesAfterSkill;
    }

    public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// The 1-based row of the first level with uses, or the row count if none has any.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        int i = 0;
        foreach (SwordmanSkillCommandProperty p in CharacterDefineData.Instance.Manager.SwordmanSkillCommandPropertyData.SwordmanSkillCommandPropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }
}
