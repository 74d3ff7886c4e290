/*
 * Summons the hero's pet as a timed skill. DoExec creates a pet if the hero has none, places it up
 * to four units ahead of the hero, and sets its wild state from the hero's Wild skill. Update ends
 * the skill when time runs out or the pet dies, and DoExecuteEnd queues removal and kills a living
 * pet. The pet is stored on the hero through the Pet property, so a pet already on the hero is
 * reused rather than created again.
 */
using AutoGenerate.Data;
using AutoGenerate.Type;
using UnityEngine;

class SkillSummonPet : SkillBase
{
	/// <summary>
	/// Set once the skill ends; nothing here resets it.
	/// </summary>
	public bool IsEnd = false;

	public SkillSummonPet(HeroBase source)
		: base(source)
	{
		
    }

    public PetBase Pet
    {
        set { sourceHero.pet = value; }
        get { return sourceHero.pet; }
    }

	public override AutoGenerate.Type.HeroSkill SkillType { get { return HeroSkill.SummonPet; } }

	/// <summary>
	/// Lifetime is the PetBoar LiveTime for the hero level plus the first SummonPet item's
	/// Duration.
	/// </summary>
	public override float GetSkillTotalTime() {
		float totalTime = 0;
		foreach (EquipmentInfo equip in sourceHero.EquipmentPackage.GetInfoList())
		{
			if (equip.EquipAffectHeroSkill == (int)AutoGenerate.Type.HeroSkill.SummonPet)
			{
				totalTime += equip.Duration;
				break;
			}
		}
		return CharacterDefineData.Instance.Manager.PetBoarPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).LiveTime + totalTime;
	}

    public override void DoExecCallback(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum)
    {
        if (this == null)
            return;
        if (sourceHero.IsDead())
            return;
        DoExec();   
    }

	public override void DoExec()
	{
		base.DoExec();
        if (this.Pet == null)
        {
            // Pet kind and level come from the HunterSkillSummonPet table, while the lifetime
            // comes from PetBoar data.
            PetName type = CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).PetName;
            int type2 = CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(sourceHero.HeroLevel).PetLevel;
            this.Pet = PetFactory.CreatePet(sourceHero, type, type2, sourceHero.Role, Vector3.zero, (int)UnitLocal.Skill, 2);
        }

        // The aim point is 4 units along FaceDir. If the nav-mesh segment from the hero hits a
        // blocked field, the point is pulled back to 80% of the way to the hit point; a hit 2.5
        // units away gives a point 2 units away.
        Vector3 targetPoint = sourceHero.Position + sourceHero.FaceDir * 4f;
        SolroVel.NavPoly retPoly;
        Vector3 hitPoint;
        bool isIntersect = Level.Instance.gameScene.GetNavMesh().IntersectByBlockField(sourceHero.Position, targetPoint,
            Level.Instance.gameScene.BlockFlag, null, out retPoly, out hitPoint);
        if (isIntersect)
        {
            Vector3 len = hitPoint - sourceHero.Position;
            targetPoint = sourceHero.Position + len.normalized * len.magnitude * 0.8f;
        }
        this.Pet.SummonStart(targetPoint);


        bool isCheckDeath = false;
        SkillWild wild = sourceHero.skillUpdateManager.GetSkill(HeroSkill.Wild) as SkillWild;
        // A running Wild skill and a living pet put the pet into wild state. In every other case,
        // a pet that exists is taken out of it.
        if (wild != null && wild.IsRun() && sourceHero.pet != null && !sourceHero.pet.IsDead())
        {
            sourceHero.pet.EnterWild();
            isCheckDeath = true;
        }
        if (!isCheckDeath && sourceHero.pet != null)
        {
            sourceHero.pet.OutWild();
        }
	}

	public override void DoExecuteEnd(bool bRemove = true)
	{
		base.DoExecuteEnd(bRemove);
		sourceHero.skillUpdateManager.removeInupdateManager(this);
		IsEnd = true;

        if (Pet != null && !Pet.IsDead())
        {
            Pet.Kill(false);
        }
	}

	public override void Update(float dt)
	{
		base.Update(dt);

        // The skill also ends early once the pet is dead.
        if (GetSkillRestTime() <= 0 || (Pet != null && Pet.IsDead()))
			DoExecuteEnd();
	}

	public void OnChangeTargetBuilding(BuildingBase target)
	{
		// Requires a pet. It points the pet at the given building and gives it the CollectCircle
		// command.
		Pet.controllerPet.commandContext.targetBuilding = target;
		Pet.controllerPet.Command((int)SpecialCommandType.CollectCircle);
	}
}
