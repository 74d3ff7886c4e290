/*
 * Fills the level-based stats of the ice armor skill from the wizard table: no cast range, no
 * target input, and damage taken from BlastDamage; it also looks up recharge time, use count,
 * unlock level and duration.
 */
using UnityEngine;
using SolroVel;
using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillIceArmorInfo : SkillInfo
{
    
    public SkillIceArmorInfo()
	{
	}
    
	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)HeroSkill.IceArmor;
		range = -1;
		WizzardSkillIceArmorProperty propertyData = CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(heroLevel);
		// The table value is a float rounded down, so 12.7 becomes 12.
		damage = Mathf.FloorToInt(propertyData.BlastDamage);
		battleCD = propertyData.BattlefieldCoolDown;
		
		inputType = WantedInputType.none;
		sellectionType = GetHeroSellectionType.NoAfterSkill;
	}
    

	public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// Returns the 1-based position of the first table entry with Number &gt; 0. For example,
    /// Number values 0, 1 give 2. If none qualifies, it returns the entry count.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        int i = 0;
        foreach (WizzardSkillIceArmorProperty p in CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.WizzardSkillIceArmorPropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }

    public override float GetSkillLastTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.WizzardSkillIceArmorPropertyData.GetPropertyByKeyName(heroLevel).LastTime;
    }
}
