/*
 * Fills the skill record for the wild skill from the HunterSkillWildProperty row of a hero level:
 * the damage bonus, battlefield cooldown, recharge time, use count and duration. The skill takes
 * no player input and picks no hero after use.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillWildInfo : SkillInfo
{
    public SkillWildInfo()
    {
    }

    public override void Fill(int heroLevel)
    {
        heroSkillType = (int)HeroSkill.Wild;

        HunterSkillWildProperty propertyData = CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(heroLevel);
        range = -1;
        // The damage field carries the row's per-attack bonus, not the damage of a hit.
        damage = propertyData.AddDamagePerAttack;
        battleCD = propertyData.BattlefieldCoolDown;

        inputType = WantedInputType.none;
        sellectionType = GetHeroSellectionType.NoAfterSkill;
    }

    public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// The 1-based row of the first level with uses, or the row count if none has any.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        // E.g. Number values 0, 0, 2 give 3; four rows that are all 0 give 4; an empty list gives
        // 0.
        int i = 0;
        foreach (HunterSkillWildProperty p in CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.HunterSkillWildPropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }

    public override float GetSkillLastTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(heroLevel).LastTime;
    }
}
