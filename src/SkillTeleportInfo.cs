/*
 * Fills Teleport skill info from the PriestSkillTeleport table keyed by hero level. Range is the
 * deploy range, damage is zero, and input is a destination point with callback.
 */
using System;
using UnityEngine;

class SkillTeleportInfo : SkillInfo
{
	public SkillTeleportInfo()
		: base()
	{
		
	}

	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)AutoGenerate.Type.HeroSkill.Teleport;

		AutoGenerate.Data.PriestSkillTeleportProperty prop = CharacterDefineData.Instance.Manager.PriestSkillTeleportPropertyData.GetPropertyByKeyName(heroLevel);
		this.range = prop.DeployRange;
		this.battleCD = prop.BattlefieldCoolDown;
		this.damage = 0;

		this.inputType = WantedInputType.destPointWithCallBack;
		this.sellectionType = GetHeroSellectionType.NoAfterSkill;
	}

	public override int GetSkillRechargeTime(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.PriestSkillTeleportPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
	}

	public override int GetSkillMaxvAilableCount(int heroLevel)
	{
		return CharacterDefineData.Instance.Manager.PriestSkillTeleportPropertyData.GetPropertyByKeyName(heroLevel).Number;
	}

	/// <summary>
	/// Unlock level is the 1-based row of the first entry whose Number is above zero. It is the row
	/// count if there is none.
	/// </summary>
	public override int GetSkillUnlockLevel()
	{
		int index = 0;
		foreach (AutoGenerate.Data.PriestSkillTeleportProperty item in CharacterDefineData.Instance.Manager.PriestSkillTeleportPropertyData.PriestSkillTeleportPropertyList)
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
