/*
 * Fills Warp skill info from the NinjaSkillWarp table keyed by hero level. Range is the warp
 * distance and input is a destination point. Its sellectionType is YesAfterSkill, unlike the
 * summon, refraction and teleport infos.
 */
using System;
using UnityEngine;

class SkillWarpInfo : SkillInfo
{
	public SkillWarpInfo()
		: base()
	{

	}

	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)AutoGenerate.Type.HeroSkill.Warp;

		AutoGenerate.Data.NinjaSkillWarpProperty prop = CharacterDefineData.Instance.Manager.NinjaSkillWarpPropertyData.GetPropertyByKeyName(heroLevel);
		this.damage = 0;
		this.range = prop.WarpDistance;

		this.inputType = WantedInputType.destPoint;
		this.sellectionType = GetHeroSellectionType.YesAfterSkill;
		this.battleCD = prop.BattlefieldCoolDown;
	}

	public override int GetSkillRechargeTime(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.NinjaSkillWarpPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
	}

	public override int GetSkillMaxvAilableCount(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.NinjaSkillWarpPropertyData.GetPropertyByKeyName(heroLevel).Number;
	}

	/// <summary>
	/// Unlock level is the 1-based row of the first entry whose Number is above zero. It is the row
	/// count if there is none, and 0 if the table is empty.
	/// </summary>
	public override int GetSkillUnlockLevel()
	{
		int index = 0;
		foreach (AutoGenerate.Data.NinjaSkillWarpProperty item in CharacterDefineData.Instance.Manager.NinjaSkillWarpPropertyData.NinjaSkillWarpPropertyList)
		{
			++index;
			if (item.Number > 0)
			{
				break;
			}
		}

		return index;
	}
}
