/*
 * Fills SummonPet skill info from the HunterSkillSummonPet table keyed by hero level. It sets no
 * range, no damage and no input, and takes the battlefield cooldown from the table.
 */
using System;
using UnityEngine;

class SkillSummonPetInfo : SkillInfo
{
	public SkillSummonPetInfo()
		: base()
	{

	}

	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)AutoGenerate.Type.HeroSkill.SummonPet;
		this.range = -1;
		this.damage = 0;
		AutoGenerate.Data.HunterSkillSummonPetProperty prop = CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(heroLevel);
		this.battleCD = prop.BattlefieldCoolDown;

		this.inputType = WantedInputType.none;
		this.sellectionType = GetHeroSellectionType.NoAfterSkill;
	}

	public override int GetSkillRechargeTime(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
	}

	public override int GetSkillMaxvAilableCount(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(heroLevel).Number;
	}

	/// <summary>
	/// Unlock level is the 1-based row of the first entry whose Number is above zero. It is the row
	/// count if there is none, and 0 for an empty table.
	/// </summary>
	public override int GetSkillUnlockLevel()
	{
		int index = 0;
		foreach (AutoGenerate.Data.HunterSkillSummonPetProperty item in CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.HunterSkillSummonPetPropertyList)
		{
			++index;
			if (item.Number > 0)
			{
				break;
			}
		}
		
		return index;
	}

	/// <summary>
	/// Reports the PetBoar LiveTime, which is the pet's lifetime without the equipment bonus that
	/// SkillSummonPet adds.
	/// </summary>
	public override float GetSkillLastTime(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(heroLevel).LiveTime;
	}
}
