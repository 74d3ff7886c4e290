/*
 * Fills Refraction skill info from the NinjaSkillRefraction table keyed by hero level. It sets no
 * range, no damage and no input, and takes the battlefield cooldown from the table.
 */
using System;
using UnityEngine;

class SkillRefactionInfo : SkillInfo
{
	public SkillRefactionInfo()
		: base()
	{

	}

	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)AutoGenerate.Type.HeroSkill.Refraction;
		this.range = -1;
		this.damage = 0;

		this.inputType = WantedInputType.none;

		AutoGenerate.Data.NinjaSkillRefractionProperty prop = CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(heroLevel);
		this.sellectionType = GetHeroSellectionType.NoAfterSkill;
		this.battleCD = prop.BattlefieldCoolDown;
	}

	public override int GetSkillRechargeTime(int heroLevel)
	{
		return  CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
	}

	public override int GetSkillMaxvAilableCount(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(heroLevel).Number;
	}

	/// <summary>
	/// Returns the 1-based position of the first table row whose Number is above zero; rows with
	/// Number 0, 0, 2 give 3. With no such row it returns the row count, and 0 for an empty table.
	/// </summary>
	public override int GetSkillUnlockLevel()
	{
		int index = 0;
		foreach (AutoGenerate.Data.NinjaSkillRefractionProperty item in CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.NinjaSkillRefractionPropertyList)
		{
			++index;
			if (item.Number > 0)
			{
				break;
			}
		}
		
		return index;
	}

	public override float GetSkillLastTime(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(heroLevel).LastTime;
	}
}
