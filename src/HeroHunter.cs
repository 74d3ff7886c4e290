/*
 * Defines the hunter hero. Its per-level stats are rows of HeroHunterPropertyData keyed by level,
 * and ExecuteSkill starts its two skills, pet summoning and Wild. The summon-pet skill is fetched
 * from skillUpdateManager when one is registered, so target changes and the Wild precondition both
 * consult that same object. RangeAttack chooses between ranged and melee for both the attack clip
 * and the hit handling. _currentSelectingSkill carries the selected skill from OnSelectSkill to
 * Update.
 */
using System;
using UnityEngine;

using Data = AutoGenerate.Data;
using Type = AutoGenerate.Type;

internal class HeroHunter : HeroBase
{
    /// <summary>
    /// Slot indices for the hunter's two skills, as used by ExecuteSkill and
    /// SkillBattleCollDownTotalTime; SkillIndexToType maps slot 0 to SummonPet and slot 1 to Wild.
    /// </summary>
    private enum SillTypeList
    {
        summonPet = 0,
        wild,
    }

    /// <summary>
    /// Holds the heroSkillType of the last selected skill, or -1 when none is selected. Update only
    /// re-checks it while it is above zero.
    /// </summary>
    int _currentSelectingSkill = -1;
    public HeroHunter(Role role, Vector3 pos) : base(role, pos)
    {
        DebugLog.Log("on create hunter");
    }

    /// <summary>
    /// After the base death handling runs, a pet that is still alive is killed too, so it does not
    /// outlive the hunter.
    /// </summary>
    protected override void Dead()
    {
        base.Dead();
        if (pet != null && !pet.IsDead())
        {
            pet.Kill(false);
        }
    }

    protected override string UnitSelectedPathName { get { return "Plat/tkData/Sprite/heroSelectedPlat"; } }
    /// <summary>
    /// get herounit life by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override int GetLife(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(level).Life;
    }

    public override int GetHeroTitle(int level)
    {
        return (int)CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(level).HeroTitle;
    }

    /// <summary>
    /// get herounit damageperattck by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetDamagePerAttack(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(level).DamagePerAttack;
    }

    /// <summary>
    /// Get heounit attackpersecond by level
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    public override float GetAttackPerSecond(int level)
    {
        return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(level).AttackPerSecond;
    }

    public override int GetExp(int level)
    {
        // Levels outside 1..MaxLevel return 0 without a table lookup. With a 30-row table, levels
        // 0 and 31 both give 0, while level 30 reads the last row.
        if (level <= 0 || level > MaxLevel)
            return 0;
        return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(level).Exp;
    }
    /// <summary>
    /// hero attack tile range
    /// </summary>
    public override float AttackRange
    {
        // Melee mode uses a fixed range of 5 whatever the level; every other mode returns the
        // stored _attackRange.
        get
        {
            if (_attackMode == AttackMode.Melee)
            {
                return 5f;
            }
            else
            {
                return _attackRange;
            }
        }
    }

    /// <summary>
    /// get herounit speed
    /// </summary>
    public override int Speed
    {
        get { return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(HeroLevel).Speed; }
    }

    /// <summary>
    /// get maxlevel of this heroUnit
    /// </summary>    
    public override int MaxLevel { get { return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.HeroHunterPropertyList.Count; } }

    /// <summary>
    /// heroName
    /// </summary>    
    public override Type.HeroName HeroName { get { return Type.HeroName.Hunter; } }

    /// <summary>
    /// Unlike the per-level stats, the skill count is the length of HeroSkills in the hunter's
    /// entry of the shared AllHeroSettings table.
    /// </summary>
    public override int TotalSkillTypeCount { get { return CharacterDefineData.Instance.Manager.AllHeroSettingsPropertyData.GetPropertyByKeyName(HeroName).HeroSkills.Length; } }

    /// <summary>
    /// get heroUnit cure speed
    /// </summary>
    public override float CuringSpeed
    {
        get { return CharacterDefineData.Instance.Manager.HeroHunterPropertyData.GetPropertyByKeyName(HeroLevel).CuringSpeed; }
    }

    /// <summary>
    /// hero HeroAttack
    /// </summary>
    protected override void PlayAttackAnim()
    {
        // The target comes from _behaviorAttack according to its target type, and the facing
        // direction runs from the hero to it. If the target is null, no clip plays.
        if (_behaviorAttack.GetAttackTargetType == BehaviorAttack.AttackTargetType.Building)
        {
            BuildingBase b = _behaviorAttack.GetBuildingTarget();
            if (b != null)
            {
                Vector3 dir = b.RootPostion - Position;
                // AttackCallback is installed before the clip starts, so the clip's animation
                // event reaches it. RangeAttack selects the Attack clip; otherwise MeleeAttack
                // plays.
                animatedSprite.animationEventDelegate = AttackCallback;
                PlayClip(RangeAttack() ? UnitAnimationState.Attack : UnitAnimationState.MeleeAttack, dir.normalized);
            }
        }
        else
        {
            Unit u = _behaviorAttack.GetUnitTarget();
            if (u != null)
            {
                Vector3 dir = u.Position - Position;
                animatedSprite.animationEventDelegate = AttackCallback;
                PlayClip(RangeAttack() ? UnitAnimationState.Attack : UnitAnimationState.MeleeAttack, dir.normalized);

            }
        }
    }

    public override void OnAttackHit(BuildingBase target, Vector3 pos)
    {
        // In ranged mode this method only plays one of two hit sounds with roughly even odds.
        // TakeDamageBuildingTarget is called only on the melee branch.
        if (RangeAttack() == true)
        {
            if (UnityEngine.Random.value > 0.5)
            {
                AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack_hit1", AudioManager.AudioType.sfx, false, false);
            }
            else
            {
                AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack_hit2", AudioManager.AudioType.sfx, false, false);
            }
        }
        else
        {
            TakeDamageBuildingTarget(target, pos);
            // Random.value lies in 0..1, so about 80% of melee hits play the attack3 sfx clip and
            // the rest play the attack4 vfx clip.
            if (UnityEngine.Random.value > 0.2)
            {
                AudioManager.Instance.PlayClip("sfx_" + UnitName.ToLower() + "_attack3", AudioManager.AudioType.sfx, false, true);
            }
            else
            {
                AudioManager.Instance.PlayClip("vfx_" + UnitName.ToLower() + "_attack4", AudioManager.AudioType.vfx, false, true);
            }
        }
    }

    public override void SetSkillAnimCompleteNextDo(bool isAttacking, BuildingBase attackToBuild, BehaviorPlayAnimationOnce behavior)
    {
        base.SetSkillAnimCompleteNextDo(isAttacking, attackToBuild, behavior);
    }

    public override void OnChangeTargetBuilding(BuildingBase building)
    {
        // A new target building is forwarded only while the summon-pet skill exists and is
        // running; otherwise the hunter ignores the change.
        SkillSummonPet skpet = skillUpdateManager.GetSkill(Type.HeroSkill.SummonPet) as SkillSummonPet;
        if (skpet != null && skpet.IsRun() == true)
        {
            skpet.OnChangeTargetBuilding(building);
        }
    }

    /// <summary>
    /// skill self
    /// </summary>
    public override SkillBase ExecuteSkill(int typeIndex)
    {
        base.ExecuteSkill(typeIndex);

        switch (typeIndex)
        {
            case (int)SillTypeList.summonPet:
            {
                SetFaceDir(skillDestPoint - Position);
                // An existing SummonPet skill from skillUpdateManager is reused, and a new one is
                // built only when none is registered. Its DoExecCallback is hooked to the
                // animation event, so the summon happens when the skill animation fires that
                // event, not at this point.
                SkillSummonPet summonPet = skillUpdateManager.GetSkill(Type.HeroSkill.SummonPet) as SkillSummonPet ?? new SkillSummonPet(this);
                animatedSprite.animationEventDelegate = summonPet.DoExecCallback;
                _controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim);
                AudioManager.Instance.PlayClip("vfx_hunter_skill_1", AudioManager.AudioType.vfx, false, true);
                return summonPet;
            }

            case (int)SillTypeList.wild:
            {
                // Clearing the delegate keeps any earlier callback from firing during the second
                // skill animation. Wild itself runs at once through DoExec.
                animatedSprite.animationEventDelegate = null;
                _controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim2);
                AudioManager.Instance.PlayClip("vfx_hunter_skill_2", AudioManager.AudioType.vfx, false, true);
                SkillWild wild = skillUpdateManager.GetSkill(Type.HeroSkill.Wild) as SkillWild ?? new SkillWild(this);
                wild.DoExec();
                return wild;
            }
            default:
                break;
        }
        return null;
    }

    protected override long SkillBattleCollDownTotalTime(int index)
    {
        // Returns the BattlefieldCoolDown from the skill's table row for the current HeroLevel;
        // any index other than the two slots gives 0.
        switch (index)
        {
            case (int)SillTypeList.summonPet:
                return CharacterDefineData.Instance.Manager.HunterSkillSummonPetPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
            case (int)SillTypeList.wild:
                return CharacterDefineData.Instance.Manager.HunterSkillWildPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;
        }
        return 0;
    }

    /// <summary>
    /// Both move-to-use hooks are empty for the hunter, so moving to use a skill or cancelling that
    /// move does nothing here.
    /// </summary>
    protected override void onMoveToUseSkill(Vector3 pos, int typeIndex)
    {
    }

    protected override void onCancelMoveToUseSkill(int typeIndex = -1)
    {
    }

    public override int SkillIndexToType(int index)
    {
        // Only index 0 maps to SummonPet. Every other index, including out-of-range ones such as
        // 2, maps to Wild.
        if (index == 0)
            return (int)Type.HeroSkill.SummonPet;
        return (int)Type.HeroSkill.Wild;
    }

    /// <summary>
    /// check if meet the condition that hanlde the select skill effective
    /// </summary>
    /// <returns></returns>
    public override bool OnCheckSelSkill(int skillName, out string errorText)
    {
        errorText = null;
        // Wild is allowed only when a SummonPet skill exists, is running, and has a Pet that is
        // not dead. If any of these fails, the method returns false with the localized no-pet
        // hint. Every other skill passes.
        if (skillName == (int)Type.HeroSkill.Wild)
        {
            SkillSummonPet skpet = skillUpdateManager.GetSkill(Type.HeroSkill.SummonPet) as SkillSummonPet;
            if (skpet == null || skpet.IsRun() == false || skpet.Pet == null || skpet.Pet.IsDead())
            {
                errorText = Localization.instance.Get("HINT_CLIENT_WILD_NO_PET");
                return false;
            }
            return true;
        }
        return true;
    }

    /// <summary>
    /// select skill
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    public override bool OnSelectSkill(SkillInfo info, out string hintText)
    {
        // The base call fills hintText. The hunter only records the selected type and always
        // returns false, whereas the mage returns true.
        base.OnSelectSkill(info, out hintText);
        _currentSelectingSkill = info.heroSkillType;
        return false;
    }

    public override void OnNewCommand(ControllerHero.CommandType commandType)
    {
        if (commandType != ControllerHero.CommandType.ForceAttackTo && commandType != ControllerHero.CommandType.AttackTarget)
        {
        }
    }

    public override void Update(float dt)
    {
        base.Update(dt);
        if (_currentSelectingSkill > 0)
        {
            if (skillUpdateManager.IsSelectOn(UnitManager.SelType.HeroSkill, (int)Type.HeroSkill.SummonPet) == true
                || skillUpdateManager.IsSelectOn(UnitManager.SelType.HeroSkill, (int)Type.HeroSkill.Wild) == true)
            {
            }
            else
            {
                _currentSelectingSkill = -1;
            }
        }
    }
}
