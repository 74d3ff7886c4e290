/*
 * Defines the mage frost skill. SkillFrostInfo fills its stats, with a defense-building target and
 * no damage. SkillFrost fires a bullet of kind 10 from the hero at the target. When the bullet
 * arrives, FrostEnd plays the hit effect and sound and, if the target is still standing and is a
 * BuildingTower1, freezes it for the table FrostTime plus equipment bonuses; the skill then ends
 * whether or not anything was frozen.
 */
using SolroVel;
using UnityEngine;
using AutoGenerate.Data;
using AutoGenerate.Type;

class SkillFrostInfo : SkillInfo
{
    
    public SkillFrostInfo()
	{
	}
    
	public override void Fill(int heroLevel)
	{
		heroSkillType = (int)HeroSkill.Frost;
	
		MageSkillFrostProperty propertyData = CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(heroLevel);
		range = propertyData.CastDistance;
		battleCD = propertyData.BattlefieldCoolDown;
		damage = 0;
		
		inputType = WantedInputType.DestDefenseBuilding;
		sellectionType = GetHeroSellectionType.YesAfterSkill;
	}
    

	public override int GetSkillRechargeTime(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(heroLevel).RechargeTime;
    }

    public override int GetSkillMaxvAilableCount(int heroLevel)
    {
        return CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(heroLevel).Number;
    }

    /// <summary>
    /// Returns the 1-based position of the first table entry with Number &gt; 0, or the entry count
    /// if there is none.
    /// </summary>
    public override int GetSkillUnlockLevel()
    {
        int i = 0;
        foreach (MageSkillFrostProperty p in CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.MageSkillFrostPropertyList)
        {
            i++;
            if (p.Number > 0)
                break;
        }

        return i;
    }
}

class SkillFrost : SkillBase
{
    /// <summary>
    /// Logical position that Update moves toward the target each frame, starting from the hero's
    /// LogicPos.
    /// </summary>
    private Vector3 myPos;
    private readonly BuildingBase destBuilding;

	private Bullet	frost_bullet;

    public SkillFrost(HeroBase source, BuildingBase destBuilding) : base(source)
    {
        myPos = sourceHero.LogicPos;
        this.destBuilding = destBuilding;
    }

    #region 属性
    
    public override HeroSkill SkillType
    {
        get
        {
            return HeroSkill.Frost;
        }
    }

    #region 基本信息

    /// <summary>
    /// Only the first equipment item tied to Frost adds its Duration. For example, FrostTime 3 and
    /// Duration 2 give 5.
    /// </summary>
    public override float GetSkillTotalTime()
    {
        float addTime = 0f;
        foreach (EquipmentInfo singleEquip in sourceHero.EquipmentPackage.GetInfoList())
        {
            if (singleEquip.EquipAffectHeroSkill == (int)HeroSkill.Frost)
            {
                addTime += singleEquip.Duration;
                break;
            }
        }

        return (float)CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).FrostTime + addTime;
    }
    #endregion

    #endregion

    public override void DoExecCallback(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (this == null)
            return;

        // If there is no target or the hero is dead, the skill ends without firing.
        if (destBuilding == null || sourceHero.IsDead())
        {
            DoExecuteEnd();
            return;
        }
        DoExec();
    }

    public override void DoExec()
    {
        base.DoExec();

		// On a later execution the same bullet is reused and only its endpoints are reset. Its
		// speed is then fixed at 72, and on arrival it calls FrostEnd.
		if (frost_bullet == null) {
			frost_bullet = sourceHero.Role.CreateBullet(sourceHero.GetTrigerrPos(),
			                                                destBuilding.RootPostion + sourceHero.GetTopOffset2(), 10);
		} else {
			frost_bullet.SetStartEndPos(sourceHero.GetTrigerrPos(), destBuilding.RootPostion + sourceHero.GetTopOffset2());
		}
		frost_bullet.SetSpeed (72f);
		frost_bullet.FireTarget(FrostEnd);
    }

    public override void Update(float dt)
    {
        base.Update(dt);

        float speed = CharacterDefineData.Instance.Manager.BulletPropertyData.GetPropertyByKeyName(BulletName.Frost_fly).BulletSpeed;

        // The target's z is replaced by myPos.z, so movement stays in x and y. The step length is
        // the Frost_fly bullet speed times dt.
        Vector3 targetPos = destBuilding.Position;
        targetPos.z = myPos.z;
        Vector3 moveStep = speed * dt * (targetPos - myPos).normalized;
        myPos += moveStep;
    }

    public void FrostEnd(BuildingBase target, Vector3 pos)
    {
        destBuilding.PlayFx(BuildingBase.BuildingFxState.Frost_end, 0);

        AudioManager.Instance.PlayClip("sfx_mage_skill_1_hit", AudioManager.AudioType.sfx, false, true);
        if (!destBuilding.IsDestroyed())
        {
            // Here the bonus is the Duration of the first skill-plus entry of every equipment item
            // whose EquipAffectHeroSkill is Frost, summed over items. GetSkillTotalTime instead
            // uses the item's own Duration from the first matching item only.
            float totalFrostTime = FrostTime;
            // 装备增加持续时间
            foreach (EquipmentInfo singleEquip in sourceHero.EquipmentPackage.GetInfoList())
            {
				if(singleEquip.SkillPlusList != null){

					foreach (EquipSkillPlus skillPlus in singleEquip.SkillPlusList) 
					{
						if (singleEquip.EquipAffectHeroSkill == (int)HeroSkill.Frost)
						{
							totalFrostTime += skillPlus.Duration;
							break;
						}
					}
				}
			}

            // Only BuildingTower1 buildings are frozen. Other targets get the effect and sound
            // only.
            if (destBuilding is BuildingTower1)
            {
                (destBuilding as BuildingTower1).Frozen(totalFrostTime);
            }
        }

        DoExecuteEnd();
    }

    public int FrostTime
    {
        get
        {
            return CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).FrostTime;
        }
    }

    public int CastDistance
    {
        get
        {
            return CharacterDefineData.Instance.Manager.MageSkillFrostPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).CastDistance;
        }
    }
}
