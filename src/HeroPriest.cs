/*
 * Defines a hero whose stats and cooldowns come from the priest property tables, with a guardian
 * skill at index 0 and a teleport skill at index 1. Selecting teleport in OnSelectSkill hides the
 * visible dropped soldiers and the priest, suspends a running guardian effect, turns off the
 * priest's AI and disables the UI except going back home. ExecuteSkill index 1 then re-enables AI
 * and starts SkillTeleport toward skillDestPoint, and onTeleportEnd reactivates the guardian
 * effect.
 */
using UnityEngine;
using System.Collections.Generic;


class HeroPriest : HeroBase
{
  public HeroPriest(Role role, Vector3 pos)
    : base(role, pos)
  {
    DebugLog.Log("on create Priest");
  }

  protected override string UnitSelectedPathName
  {
    get { return "Plat/tkData/Sprite/heroSelectedPlat"; }
  }

  public override int GetLife(int level)
  {
    return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(level).Life;
  }
  public override int GetHeroTitle(int level)
  {
    return (int)CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(level).HeroTitle;
  }
  public override float GetDamagePerAttack(int level)
  {
    return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(level).DamagePerAttack;
  }
  public override float GetAttackPerSecond(int level)
  {
    return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(level).AttackPerSecond;
  }
  /// <summary>
  /// Levels outside 1..MaxLevel give 0 rather than a table lookup.
  /// </summary>
  public override int GetExp(int level)
  {
    if (level <= 0 || level > MaxLevel)
    {
      return 0;
    }
    return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(level).Exp;
  }

  public override int Speed
  {
    get
    {
      return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(HeroLevel).Speed;
    }
  }


  public override int MaxLevel
  {
    get
    {
      return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.HeroPriestPropertyList.Count;
    }
  }

  public override AutoGenerate.Type.HeroName HeroName
  {
    get
    {
      return AutoGenerate.Type.HeroName.Priest;
    }
  }

  public override int TotalSkillTypeCount
  {
    get
    {
      return 2;
    }
  }




  public override float CuringSpeed
  {
    get
    {
        return CharacterDefineData.Instance.Manager.HeroPriestPropertyData.GetPropertyByKeyName(HeroLevel).CuringSpeed;
    }
  }

  /// <summary>
  /// Index 0 reads the guardian table and 1 the teleport table; other indices give 0.
  /// </summary>
  protected override long SkillBattleCollDownTotalTime(int index)
  {
    switch (index)
    {
      case 0:
        return CharacterDefineData.Instance.Manager.PriestSkillGuardianPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;

      case 1:
        return CharacterDefineData.Instance.Manager.PriestSkillTeleportPropertyData.GetPropertyByKeyName(HeroLevel).BattlefieldCoolDown;

    }
    return 0;
  }
  public override bool OnSelectSkill(SkillInfo info, out string hintText)
  {
    hintText = null;
    // Non-teleport skills and a teleport that CanUseSkill rejects return false before any sound or
    // state change.
    if (info.heroSkillType != (int)AutoGenerate.Type.HeroSkill.Teleport)
    {
      return false;
    }

    if (!CanUseSkill(SkillTypeToIndex(info.heroSkillType)) )
    {
         return false;
    }
    AudioManager.Instance.PlayClip("vfx_priest_skill_2_disappear");

    base.OnSelectSkill(info, out hintText);

    // Outside a replay the teleport also needs charges at index 1 and a living priest; by this
    // point the sound and base.OnSelectSkill have already run.
    if (!Level.Instance.IsReplay())
    {
      if (GetSkillAvailableCount(1) <= 0 || this.isDeadInTroop)
      {
        return false;
      }
    }





    List<Soldier> allDropedSoldier = Level.Instance.PlayerRole.Troops.dropedSoldiers;
    // Each visible dropped soldier is hidden, starts its own teleport with 0.5f, and is parked at
    // (10000, 0, 10000).
    foreach (Soldier s in allDropedSoldier)
    {
      if (s.isVisiable)
      {
        s.SetVisiable(false, false);
        s.StartTelport(0.5f);
        s.Position = new Vector3(10000, 0, 10000);
      }
    }


    if (this.isVisiable)
    {

      // A running guardian effect is paused for the teleport and resumed by onTeleportEnd.
      SkillGuardian guardian = skillUpdateManager.GetSkill(AutoGenerate.Type.HeroSkill.Guardian) as SkillGuardian;
      if (guardian != null && !guardian.IsEnd)
      {
        guardian.OnDeactiveEffect();
      }
      this.StartTelport(0.5f);

      this.SetVisiable(false, false);
      this.EnableAI(false);

    }

    getRangeViewer2nd().Hide();

    if (Level.Instance.interfaceView as AttackViewInterfaceBase != null)
    {
      ((Level.Instance.interfaceView as AttackViewInterfaceBase)).DisableAllBtnClickButBackHome();
    }

    hintText = Localization.instance.Get("BATTLE_TIPS_9");
    return true;
  }


  public override void SetSkillAnimCompleteNextDo(bool isAttacking, BuildingBase attackToBuild, BehaviorPlayAnimationOnce behavior)
  {
    // After the skill animation, guardian resumes attacking the building if it still stands;
    // teleport queues no follow-up command.
    switch (_willDoSkillTypeIdx)
    {
      case 0:
        if (isAttacking && attackToBuild != null && !attackToBuild.IsDestroyedOrLevel0())
        {
          behavior.SetNextCommand(this.controllerHero, (int)ControllerHero.CommandType.AttackTarget, attackToBuild);
        }
        break;

      case 1:
        break;
    }
  }


  public override SkillBase ExecuteSkill(int typeIndex)
  {
    base.ExecuteSkill(typeIndex);
    switch (typeIndex)
    {
        case 0:

          this.animatedSprite.animationEventDelegate = null;
          controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim);
          AudioManager.Instance.PlayClip("vfx_priest_skill_1");
        SkillGuardian skillGuardian = new SkillGuardian(this);
          skillGuardian.DoExec();
        return skillGuardian;

      case 1:
        // AI was switched off when teleport was selected and is switched back on here.
        this.EnableAI(true);
        this.animatedSprite.animationEventDelegate = null;
        controllerHero.Command((int)ControllerHero.CommandType.PlaySkillAnim2);
        SkillTeleport skillTeleport = new SkillTeleport(this, this.skillDestPoint);
          skillTeleport.DoExec();
        return skillTeleport;
    }
    return null;
  }

  /// <summary>
  /// Index 0 maps to Guardian; any other index maps to Teleport.
  /// </summary>
  public override int SkillIndexToType(int index)
  {
    if (index == (int)SillTypeList.guardian)
    {
      return (int)AutoGenerate.Type.HeroSkill.Guardian;
    }
    else
    {
      return (int)AutoGenerate.Type.HeroSkill.Teleport;
    }
  }
  /// <summary>
  /// Inverse of SkillIndexToType: Guardian gives 0 and every other type gives 1.
  /// </summary>
  public int SkillTypeToIndex(int skillType)
  {
    if (skillType == (int)AutoGenerate.Type.HeroSkill.Guardian)
    {
      return (int)SillTypeList.guardian;
    }
    else
    {
      return (int)SillTypeList.teleport;
    }
  }

  public void onTeleportEnd()
  {
    SkillGuardian guardian = skillUpdateManager.GetSkill(AutoGenerate.Type.HeroSkill.Guardian) as SkillGuardian;
    if (guardian != null && !guardian.IsEnd)
    {
      guardian.OnReAectiveEffect();
    }
  }
  enum SillTypeList
  {
    guardian = 0,
    teleport = 1,
  }
}
