/*
 * Defines the priest guardian skill. SkillGuardianInfo fills stats with no range, no target input
 * and no damage. SkillGuardian, when executed, shows a range ring, plays the guardian effect and
 * gives the hero a DecreaseHurt buff for the total duration. Each Update adds dt to the elapsed
 * time, ends the skill once it passes the total duration, and otherwise refreshes guardian
 * protection on every dropped soldier within the total radius. The total duration and radius are
 * the table values plus the Duration and CastDistance of the first equipment item tied to
 * Guardian.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroVel;
using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillGuardianInfo : SkillInfo
{
    
    public SkillGuardianInfo()
	{
	}
    
	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)HeroSkill.Guardian;
        // -1 marks the skill as having no cast range.
        range = -1;
		damage = 0;


		PriestSkillGuardianProperty propertyData = CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(heroLevel);

		battleCD = propertyData.BattlefieldCoolDown;
		
		inputType = WantedInputType.none;
		sellectionType = GetHeroSellectionType.NoAfterSkill;
	}
    

	public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// Returns the 1-based position of the first table entry with Number &gt; 0, or the entry count
    /// if there is none.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        int i = 0;
        foreach (PriestSkillGuardianProperty p in CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.PriestSkillGuardianPropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }

    public override float GetSkillLastTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(heroLevel).LastTime;
    }
}

class SkillGuardian : SkillBase
{
    /// <summary>
    /// Seconds elapsed, accumulated in Update and never reset, so OnReAectiveEffect can compute the
    /// time left.
    /// </summary>
    float aliveTime = 0;
    /// <summary>
    /// Set in DoExecuteEnd, after which the skill is finished.
    /// </summary>
    public bool IsEnd;
    public SkillGuardian( HeroBase source):base(source)
    {
        
    }

    public float GetAliveTime()
    {
        return aliveTime;
    }

    #region 属性
    
    public override HeroSkill SkillType
    {
        get
        {
            return HeroSkill.Guardian;
        }
    }

    public override float GetSkillTotalTime()
    {
        float addTime = 0f;
        foreach (EquipmentInfo singleEquip in sourceHero.EquipmentPackage.GetInfoList())
        {
            if (singleEquip.EquipAffectHeroSkill == (int)HeroSkill.Guardian)
            {
                addTime += singleEquip.Duration;
                break;
            }
        }

        return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LastTime + addTime;
    }
    
    #endregion
    
	public override void DoExec()
    {
        base.DoExec();
        
		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Gaurdian_start, 0);
        sourceHero.getRangeViewer2nd().Show();
        // The ring first uses the bare CuringRadius; Update then widens it each frame to the total
        // radius, equipment included.
        sourceHero.getRangeViewer2nd().SetNearRange(0);
        sourceHero.getRangeViewer2nd().SetFarRange(CuringRadius);

		// The effect lasts the total duration and is scaled to three times the total radius.
		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Gaurdian_end, 3, sourceHero.animatedSprite.transform,
		                         getTotalLastTime(),getTotalRange()*3);

        // The checker is added only if the hero has none, so repeated casts do not stack checkers.
        if (sourceHero.unitBuffManager.GetBuffChecker(UnitBuff.BuffType.DecreaseHurt) == null)
        {
            sourceHero.unitBuffManager.AddBuffChecker(new UnitBuffDecreaseHurtChecker(sourceHero.unitBuffManager));
        }

		sourceHero.unitBuffManager.AddBuff(unitBuffAffectSource, UnitBuff.BuffType.DecreaseHurt, 0f, 1f, getTotalLastTime());
	}

    public override void DoExecuteEnd(bool bRemove = true)
    {
        base.DoExecuteEnd(bRemove);
        
        sourceHero.getRangeViewer2nd().Hide();
        sourceHero.skillUpdateManager.removeInupdateManager(this);
		sourceHero.unitBuffManager.RemoveBuff(unitBuffAffectSource,UnitBuff.BuffType.DecreaseHurt);

        IsEnd = true;
    }


    

    #region 技能效果

    /// <summary>
    /// Restores the ring and the effect for the time still left. For example, a total of 10 with 4
    /// elapsed gives 6. Nothing happens once the time is used up.
    /// </summary>
    public void OnReAectiveEffect()
    {
        if (getTotalLastTime() - aliveTime <= 0)
            return;

        sourceHero.getRangeViewer2nd().Show();
        sourceHero.getRangeViewer2nd().SetNearRange(0);
        sourceHero.getRangeViewer2nd().SetFarRange(CuringRadius);
		sourceHero.PlayPreLoadFx(FxPool.PreLoadFxName.Gaurdian_end, 3, sourceHero.animatedSprite.transform,
                                         getTotalLastTime() - aliveTime, getTotalRange() * 3);

    }

    /// <summary>
    /// Clears only the effect. The ring and the buff stay.
    /// </summary>
    public void OnDeactiveEffect()
    {
        sourceHero.ClearPreLoadFx(FxPool.PreLoadFxName.Gaurdian_end);
    }

    private float getTotalLastTime()
    {
        float lastTime = LastTime;

        foreach (EquipmentInfo singleEquip in sourceHero.EquipmentPackage.GetInfoList())
        {
            if (singleEquip.EquipAffectHeroSkill == (int)HeroSkill.Guardian)
            {
                lastTime += singleEquip.Duration;
                break;
            }
        }

        return lastTime;
    }

    /// <summary>
    /// CuringRadius plus the first Guardian equipment's CastDistance. For example, 5 + 2 gives 7.
    /// </summary>
    private float getTotalRange()
    {
        float range = CuringRadius;
        foreach (EquipmentInfo singleEquip in sourceHero.EquipmentPackage.GetInfoList())
        {
            if (singleEquip.EquipAffectHeroSkill == (int)HeroSkill.Guardian)
            {
                range += singleEquip.CastDistance;
                break;
            }
        }

        return range;
    }

    public override void Update(float dt)
    {
        base.Update(dt);

		aliveTime += dt;

		var totalRange = getTotalRange ();
		var totalLiveTime = getTotalLastTime ();

        // The comparison is strict, so the frame in which aliveTime equals the duration still
        // applies protection.
        if (aliveTime > totalLiveTime)
        {
            sourceHero.getRangeViewer2nd().Hide();
            sourceHero.skillUpdateManager.removeInupdateManager(this);
            DoExecuteEnd();
            return;
        }

        // Protection is skipped, but time still counts, while the level or its attacking troops
        // are missing.
        if(Level.Instance == null || Level.Instance.AttackRole == null || Level.Instance.AttackRole.Troops == null)
            return;
			
		List<Soldier> dropedSoldierList = Level.Instance.AttackRole.Troops.dropedSoldiers;
        sourceHero.getRangeViewer2nd().SetFarRange(totalRange);
        foreach (Soldier sd in dropedSoldierList)
        {
            Vector3 soldierPos = sd.Position;

            // Distance is checked in 2D from the hero's screen position. Each soldier in range is
            // refreshed with 0.1 every frame, so a soldier who leaves the radius stops being
            // refreshed.
            if (LeMath.NearEnoughWith2D(sourceHero.screenPos, soldierPos, totalRange))
            {
                sd.soldierController.RefeshGuardianTakeDamageTime(0.1f, DecreaseDamage, unitBuffAffectSource);
            }
        }
    }


    #endregion

    #region 基础数据

    public int CuringRadius
    {
        get
        {
            return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).GuardianRadius;
        }
    }

    public int LastTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LastTime;
        }
    }

    public float DecreaseDamage
    {
        get
        {
            return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).DecreaseDamage;
        }
    }

    #endregion

}
