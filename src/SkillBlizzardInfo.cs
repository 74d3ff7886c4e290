using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillBlizzardInfo : SkillInfo
{
    public SkillBlizzardInfo()
    {
    }

    public override void Fill(int heroLevel)
    {
        heroSkillType = (int)HeroSkill.Blizzard;

        MageSkillBlizzardProperty propertyData = CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(heroLevel);
        range = propertyData.CastDistance;
        // The damage shown is that of all the waves together.
        damage = propertyData.DamagePerWave * propertyData.WaveNumber;
        battleCD = propertyData.BattlefieldCoolDown;

        inputType = WantedInputType.destPoint;
        sellectionType = GetHeroSellectionType.YesAfterSkill;
    }

    public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// The 1-based row of the first level with uses, or the row count if none has any.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        int i = 0;
        foreach (MageSkillBlizzardProperty p in CharacterDefineData.Instance.Manager.MageSkillBlizzardPropertyData.MageSkillBlizzardPropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }
}
