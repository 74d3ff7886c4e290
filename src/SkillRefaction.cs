/*
 * Runs a timed buff skill from the NinjaSkillRefraction table keyed by hero level. DoExec works
 * out a duration and a shield count from the table plus equipment, then adds a Refraction buff
 * holding the shield count and an AddDamage buff. It also tells the hero to start refraction and
 * shows the buff effect. Update ends the skill once no rest time is left, and DoExecuteEnd calls
 * RemoveBuff with BuffType.None for this skill's source.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

class SkillRefaction : SkillBase
{
	public SkillRefaction(HeroBase source)
		: base(source)
	{

	}
	public override AutoGenerate.Type.HeroSkill SkillType { get { return HeroSkill.Refraction; } }

	private float curretnTime = 0;

	/// <summary>
	/// Gives the same duration that DoExec uses: LastTime plus the first Refraction item's
	/// Duration.
	/// </summary>
	public override float GetSkillTotalTime() {

		float totalTime = CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LastTime;
		foreach (EquipmentInfo equip in sourceHero.EquipmentPackage.GetInfoList())
		{
			if (equip.EquipAffectHeroSkill == (int)AutoGenerate.Type.HeroSkill.Refraction)
			{
				totalTime += equip.Duration;
				break;
			}
		}
		return totalTime;
	}

	public override void DoExec()
	{
		base.DoExec();
		float lastTime = (float)LastTime;
		foreach (EquipmentInfo equip in sourceHero.EquipmentPackage.GetInfoList())
		{
			if (equip.EquipAffectHeroSkill == (int)AutoGenerate.Type.HeroSkill.Refraction)
			{
				lastTime += equip.Duration;
				break;
			}
		}
		
		// Shield count is the level's ShieldNumber plus, for each equipped item, the Amount of the
		// first Refraction entry in its SkillPlusList. ShieldNumber 3 and two items with Amount 1
		// each give 5.
		int shieldNum = ShieldNumber;
		foreach (EquipmentInfo equip in sourceHero.EquipmentPackage.GetInfoList())
		{
			if (equip.SkillPlusList != null)
			{
				foreach (AutoGenerate.Data.EquipSkillPlus item in equip.SkillPlusList)
				{
					if (item.EquipAffectHeroSkill == AutoGenerate.Type.HeroSkill.Refraction)
					{
						shieldNum += item.Amount;
						break;
					}
				}
			}
		}

        // Both buffs use lastTime, so they last as long as the skill.
        sourceHero.unitBuffManager.AddBuff(unitBuffAffectSource, UnitBuff.BuffType.Refraction, (float)shieldNum, 0, lastTime);
		float addDps = AddDps;
        sourceHero.unitBuffManager.AddBuff(unitBuffAffectSource, UnitBuff.BuffType.AddDamage, 0, addDps, lastTime);
		
		sourceHero.StartRefraction(shieldNum);

		BuffRefraction refractionBuffer = new BuffRefraction(sourceHero);
		// The effect is shown only if the Refraction buff just added can be found.
		UnitBuff buff = sourceHero.unitBuffManager.GetBuff(unitBuffAffectSource, UnitBuff.BuffType.Refraction);
		if (buff != null)
		{
			buff.ShowBuffEffect(refractionBuffer);
		}
	}
	
	public override void DoExecuteEnd(bool bRemove = true)
	{
		base.DoExecuteEnd(bRemove);
        sourceHero.unitBuffManager.RemoveBuff(unitBuffAffectSource, UnitBuff.BuffType.None);
	}
	
	public override void Update(float dt)
	{
		base.Update(dt);
		
		if (GetSkillRestTime() <= 0)
			DoExecuteEnd();
	}
	
	public float AddDps{
		get{
			return CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).AddDps;
		}
	}
	public float LastTime{
		get{
			return CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LastTime;
		}
	}
	public int ShieldNumber{
		get{
			return CharacterDefineData.Instance.Manager.NinjaSkillRefractionPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).ShieldNumber;
		}
}
}
